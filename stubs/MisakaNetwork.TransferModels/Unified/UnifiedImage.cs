// Stand-in for MisakaNetwork.TransferModels' UnifiedImage (not served here).
using MisakaNetwork.TransferModels.Enumerations;

namespace MisakaNetwork.TransferModels.Unified;

public class UnifiedImage
{
    /// <summary>
    ///     The image file's bytes, sent when the request includes the data.
    /// </summary>
    public byte[]? Data { get; set; }

    public UnifiedType DataType { get; set; }

    /// <summary>
    ///     The id of the anime, character or seiyuu the image belongs to.
    /// </summary>
    public int EntryId { get; set; }

    /// <summary>
    ///     Why no image was found, when ImageFound is false.
    /// </summary>
    public string ErrorMessage { get; set; } = string.Empty;

    public int Id { get; set; }

    /// <summary>
    ///     Null when the server did not say.
    /// </summary>
    public bool? ImageFound { get; set; }

    public DateTime? IsDeleted { get; set; }

    public bool IsPlaceholder { get; set; }

    public DateTime LastUpdate { get; set; }

    public DataProviders Provider { get; set; }
}
