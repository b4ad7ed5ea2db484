// Stand-in for SharpHash's HashFactory (SharpHash is not served here): only the hashes NorveRix creates.
using SharpHash.Interfaces;

namespace SharpHash.Base;

/// <summary>
/// Creates CRC-32, MD4 and xxHash64 hashes; any CRC standard value other than CRC32 throws
/// ArgumentOutOfRangeException.
/// </summary>
public static class HashFactory
{
    public static class Checksum
    {
        public static IHash CreateCRC(SharpHash.Checksum.CRCStandard standard) => standard switch
        {
            SharpHash.Checksum.CRCStandard.CRC32 => new SharpHash.Checksum.Crc32Hash(),
            _ => throw new ArgumentOutOfRangeException(nameof(standard), standard, null)
        };
    }

    public static class Crypto
    {
        public static IHash CreateMD4() => new SharpHash.Crypto.Md4Hash();
    }

    public static class Hash64
    {
        public static IHash CreateXXHash64() => new SharpHash.Hash64.XxHash64Hash();
    }
}
