// Stand-in for MisakaNetwork.TransferModels' RetrievalStrategy enumeration (not served here).
namespace MisakaNetwork.TransferModels.Enumerations;

/// <summary>
///     How the Misaka Network came by the data it returns. FailedDataRetrieval and
///     FileTransferFailed mark entries that carry no usable data.
/// </summary>
public enum RetrievalStrategy
{
    Fresh,
    Cached,
    NoData,
    Deleted,
    FailedDataRetrieval,
    FileTransferFailed
}
