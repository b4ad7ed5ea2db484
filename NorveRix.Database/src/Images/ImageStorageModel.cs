/*
 * Stores an ImageData readmodel as a JSON blob alongside a few copied fields. Update checks that
 * the incoming readmodel matches this entry's identity, copies the fields out and serializes the
 * whole model. GetReadmodel deserializes it back, falling back to a placeholder, and overlays the
 * stored Id and IsDeleted.
 */
using System.Text.Json;

using NorveRix.Database.Interfaces;
using NorveRix.Models;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Images;

namespace NorveRix.Database.Images;

public class ImageStorageModel
    : IProviderStorageModel<ImageData>
{
    #region Constructors / Deconstructors

    /// <summary>
    /// A new entry starts with no Id, no EntryId and empty Json, so GetReadmodel returns a
    /// placeholder ImageData.
    /// </summary>
    public ImageStorageModel()
    {
        Id = 0;
        EntryId = 0;
        Json = string.Empty;
        IsPlaceholder = true;
    }

    public ImageStorageModel(ImageData data)
        : this()
    {
        Update(data);
    }

    #endregion

    #region Methods

    public ImageData? GetReadmodel()
    {
        ImageData? data = string.IsNullOrEmpty(Json)
            ? null
            : JsonSerializer.Deserialize(Json, Models.JsonContext.ImageDataJsonContext.Default.ImageData);
        // Empty Json or a null result from deserializing both produce a placeholder rather than
        // null.
        if (data == null)
        {
            data = new ImageData();
            data.IsPlaceholder = true;
        }

        // The stored values win over the JSON, so setting IsDeleted directly shows up without
        // re-serializing.
        data.Id = Id;
        data.IsDeleted = IsDeleted;

        return data;
    }

    public void Update(ImageData data)
    {
        if (Provider.HasValue && Provider != data.Provider)
            throw new InvalidOperationException($"Cannot update an entry for Provider {Provider} from a readmodel with Provider {data.Provider}");

        if (Id != 0 && data.Id != 0 && data.Id != Id)
            throw new InvalidOperationException($"Cannot update image with Id {Id} with a readmodel with Id {data.Id}");

        // Once EntryId is set, it must match exactly: for example, a stored EntryId of 5 with an
        // incoming 0 throws.
        if (EntryId != 0 && data.EntryId != EntryId)
            throw new InvalidOperationException($"Cannot update image with EntryId {EntryId} with a readmodel with EntryId {data.EntryId}");

        // The Id is only adopted while this entry still has none, so an incoming Id of 0 keeps the
        // stored Id.
        if (Id == 0 && data.Id != 0)
            Id = data.Id;

        EntryId = data.EntryId;
        IsDeleted = data.IsDeleted;
        IsPlaceholder = data.IsPlaceholder;
        LastUpdate = data.LastUpdate;
        Provider = data.Provider;
        DataType = data.DataType;

        // The JSON keeps data.Id as given, which may be 0, and GetReadmodel overwrites it.
        Json = JsonSerializer.Serialize(data, Models.JsonContext.ImageDataJsonContext.Default.ImageData);
    }

    #endregion

    #region Properties

    public DataTypes DataType { get; private set; }

    public int EntryId { get; private set; }

    public int Id { get; private set; }

    public DateTime? IsDeleted { get; set; }

    public bool IsPlaceholder { get; private set; }

    public string Json { get; private set; }

    public DateTime LastUpdate { get; private set; }

    public DataProviders? Provider { get; private set; }

    #endregion
}
