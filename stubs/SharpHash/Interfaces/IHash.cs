// Stand-in for SharpHash's IHash (SharpHash is not served here).
namespace SharpHash.Interfaces;

/// <summary>
///     A hash that can be fed in pieces (Initialize, TransformBytes, TransformFinal) or computed in
///     one call. TransformFinal and the Compute methods leave the hash initialized for the next use.
/// </summary>
public interface IHash
{
    IHashResult ComputeBytes(byte[] data);

    IHashResult ComputeStream(Stream stream);

    void Initialize();

    void TransformBytes(byte[] data, int index, int length);

    IHashResult TransformFinal();
}
