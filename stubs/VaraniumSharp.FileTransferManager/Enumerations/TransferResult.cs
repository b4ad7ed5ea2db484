// Stand-in for VaraniumSharp.FileTransferManager's TransferResult (VaraniumSharp is not served here).
namespace VaraniumSharp.FileTransferManager.Enumerations;

public enum TransferResult
{
    Success,
    Failed,
    Cancelled
}
