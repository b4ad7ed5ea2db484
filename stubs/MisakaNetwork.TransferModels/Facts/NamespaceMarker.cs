// Stand-in for the MisakaNetwork.TransferModels.Facts namespace: NorveRix imports it but uses none of its types, so this internal marker only makes the namespace exist.
namespace MisakaNetwork.TransferModels.Facts;

internal static class NamespaceMarker;
