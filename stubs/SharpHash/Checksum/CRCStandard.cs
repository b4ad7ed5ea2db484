// Stand-in for SharpHash's CRCStandard enumeration (SharpHash is not served here): only the standard NorveRix uses.
namespace SharpHash.Checksum;

public enum CRCStandard
{
    CRC32
}
