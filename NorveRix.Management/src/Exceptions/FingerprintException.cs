/*
 * Defines an exception that carries only a message, passed unchanged to Exception.
 */
namespace NorveRix.Management.Exceptions;

public class FingerprintException : Exception
{
    public FingerprintException(string message) : base(message)
    {
    }
}
