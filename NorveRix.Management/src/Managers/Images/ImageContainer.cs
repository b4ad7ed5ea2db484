using System.Buffers.Binary;
using NorveRix.Models.Enumerations;

namespace NorveRix.Management.Managers.Images;

/// <summary>
/// The container file that holds one provider's images: records of data type, entry id, length and the image's
/// bytes, appended one after another. The last record of an entry is the one that counts; compaction keeps only
/// those.
/// </summary>
internal sealed class ImageContainer : IDisposable
{
    private const int HeaderSize = 12;
    private readonly Dictionary<(DataTypes DataType, int EntryId), (long Offset, ContainerEntry Entry)> _entries = new();
    private readonly Lock _lock = new();
    private readonly string _path;
    private FileStream _stream;

    public ImageContainer(string path)
    {
        _path = path;
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        _stream = Open();
        ReadIndex();
    }

    public List<ContainerEntry> Entries
    {
        get
        {
            lock (_lock)
            {
                return _entries.Values.Select(x => x.Entry).ToList();
            }
        }
    }

    public long SizeInBytes
    {
        get
        {
            lock (_lock)
            {
                return _stream.Length;
            }
        }
    }

    /// <summary>
    /// Writes the kept entries into a new file that takes the place of this one.
    /// </summary>
    public void Compact(Func<ContainerEntry, bool> keep)
    {
        lock (_lock)
        {
            var compactPath = _path + ".compact";
            var kept = new Dictionary<(DataTypes, int), (long, ContainerEntry)>();
            using (var target = new FileStream(compactPath, FileMode.Create, FileAccess.Write))
            {
                foreach (var (key, (offset, entry)) in _entries.Where(x => keep(x.Value.Entry)))
                {
                    var data = ReadAt(offset, entry.SizeInBytes);
                    kept[key] = (WriteRecord(target, entry.DataType, entry.EntryId, data), entry);
                }
            }

            _stream.Dispose();
            File.Move(compactPath, _path, true);
            _stream = Open();
            _entries.Clear();
            foreach (var (key, value) in kept)
            {
                _entries[key] = value;
            }
        }
    }

    public void Dispose()
    {
        lock (_lock)
        {
            _stream.Dispose();
        }
    }

    public void Erase()
    {
        lock (_lock)
        {
            _stream.SetLength(0);
            _entries.Clear();
        }
    }

    public byte[]? Read(DataTypes dataType, int entryId)
    {
        lock (_lock)
        {
            return _entries.TryGetValue((dataType, entryId), out var stored)
                ? ReadAt(stored.Offset, stored.Entry.SizeInBytes)
                : null;
        }
    }

    /// <summary>
    /// Stores the entry's image in place of the one it had; returns the size of that one, or null for a new entry.
    /// </summary>
    public long? Write(DataTypes dataType, int entryId, byte[] data)
    {
        lock (_lock)
        {
            _stream.Seek(0, SeekOrigin.End);
            var offset = WriteRecord(_stream, dataType, entryId, data);
            _stream.Flush();
            if (_entries.TryGetValue((dataType, entryId), out var stored))
            {
                var previousSize = stored.Entry.SizeInBytes;
                stored.Entry.SizeInBytes = data.Length;
                _entries[(dataType, entryId)] = (offset, stored.Entry);
                return previousSize;
            }

            _entries[(dataType, entryId)] = (offset, new ContainerEntry(dataType, entryId, data.Length));
            return null;
        }
    }

    /// <summary>
    /// Writes one record and returns where its bytes start.
    /// </summary>
    private static long WriteRecord(Stream target, DataTypes dataType, int entryId, byte[] data)
    {
        Span<byte> header = stackalloc byte[HeaderSize];
        BinaryPrimitives.WriteInt32LittleEndian(header, (int)dataType);
        BinaryPrimitives.WriteInt32LittleEndian(header[4..], entryId);
        BinaryPrimitives.WriteInt32LittleEndian(header[8..], data.Length);
        target.Write(header);
        var offset = target.Position;
        target.Write(data);
        return offset;
    }

    private FileStream Open() => new(_path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);

    private byte[] ReadAt(long offset, long size)
    {
        var data = new byte[size];
        _stream.Position = offset;
        _stream.ReadExactly(data);
        return data;
    }

    private void ReadIndex()
    {
        Span<byte> header = stackalloc byte[HeaderSize];
        long position = 0;
        _stream.Position = 0;
        while (position + HeaderSize <= _stream.Length)
        {
            _stream.ReadExactly(header);
            var dataType = (DataTypes)BinaryPrimitives.ReadInt32LittleEndian(header);
            var entryId = BinaryPrimitives.ReadInt32LittleEndian(header[4..]);
            var size = BinaryPrimitives.ReadInt32LittleEndian(header[8..]);
            if (size < 0 || position + HeaderSize + size > _stream.Length)
            {
                break;
            }

            _entries[(dataType, entryId)] = (position + HeaderSize, new ContainerEntry(dataType, entryId, size));
            position += HeaderSize + size;
            _stream.Position = position;
        }

        // A record that a stopped write left unfinished is dropped.
        if (position < _stream.Length)
        {
            _stream.SetLength(position);
        }
    }
}
