// Stand-in for SharpHash's IHashResult (SharpHash is not served here).
namespace SharpHash.Interfaces;

/// <summary>
///     ToString gives the result bytes as uppercase hex.
/// </summary>
public interface IHashResult
{
    byte[] GetBytes();
}
