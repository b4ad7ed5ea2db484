// Stand-in for the MisakaNetwork.TransferModels.Shoko namespace: NorveRix imports it but uses none of its types, so this internal marker only makes the namespace exist.
namespace MisakaNetwork.TransferModels.Shoko;

internal static class NamespaceMarker;
