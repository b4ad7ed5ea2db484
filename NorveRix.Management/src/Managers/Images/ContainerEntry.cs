/*
 * Holds one entry's data type, entry id and size in bytes; only the size can be changed after
 * construction.
 */
using NorveRix.Models.Enumerations;

namespace NorveRix.Management.Managers.Images;
internal sealed class ContainerEntry
{
    public DataTypes DataType { get; }
    public int EntryId { get; }
    public long SizeInBytes { get; set; }

    public ContainerEntry(DataTypes dataType, int entryId, long sizeInBytes)
    {
        DataType = dataType;
        EntryId = entryId;
        SizeInBytes = sizeInBytes;
    }
}
