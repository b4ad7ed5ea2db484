using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.Images;

/// <summary>
///     The image of one entry of one provider.
/// </summary>
public sealed class ImageData : IProviderEntity
{
    /// <summary>
    ///     The image file's bytes as the Misaka Network sends them; the image manager keeps them in its container file.
    /// </summary>
    public byte[]? Data { get; set; }

    public DataTypes DataType { get; set; }

    /// <summary>
    ///     Id of the anime, character or seiyuu the image belongs to.
    /// </summary>
    public int EntryId { get; set; }

    public int Id { get; set; }

    public DateTime? IsDeleted { get; set; }

    public bool IsPlaceholder { get; set; }

    public DateTime LastUpdate { get; set; }

    public DataProviders Provider { get; set; }
}
