// Stand-in for SharpHash's common hash base (SharpHash is not served here).
using SharpHash.Interfaces;

namespace SharpHash.Base;

internal abstract class Hash : IHash
{
    private const int StreamBufferSize = 64 * 1024;

    public IHashResult ComputeBytes(byte[] data)
    {
        Initialize();
        TransformBytes(data, 0, data.Length);
        return TransformFinal();
    }

    public IHashResult ComputeStream(Stream stream)
    {
        Initialize();
        var buffer = new byte[StreamBufferSize];
        int read;
        while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
            TransformBytes(buffer, 0, read);

        return TransformFinal();
    }

    public abstract void Initialize();

    public abstract void TransformBytes(byte[] data, int index, int length);

    public abstract IHashResult TransformFinal();
}
