// Stand-in for VaraniumSharp's SemaphoreSlimHelper (VaraniumSharp is not served here).
namespace VaraniumSharp.Concurrency;

/// <summary>
///     One lock per key: a caller holds the key's lock until it disposes what it was given.
/// </summary>
public sealed class SemaphoreSlimHelper<T> where T : notnull
{
    private readonly Lock _lock = new();
    private readonly Dictionary<T, KeyLock> _keyLocks = new();

    /// <summary>
    ///     Waits for the lock of the key; disposing the result releases it.
    /// </summary>
    public async Task<IDisposable> AcquireSemaphoreSlimAsync(T key)
    {
        KeyLock keyLock;
        lock (_lock)
        {
            if (!_keyLocks.TryGetValue(key, out keyLock!))
            {
                keyLock = new KeyLock();
                _keyLocks.Add(key, keyLock);
            }

            keyLock.Users++;
        }

        await keyLock.Semaphore.WaitAsync().ConfigureAwait(false);
        return new Releaser(this, key, keyLock);
    }

    private void Release(T key, KeyLock keyLock)
    {
        lock (_lock)
        {
            keyLock.Semaphore.Release();
            // The last user of the key drops its lock, so the dictionary only holds keys in use.
            if (--keyLock.Users == 0)
            {
                _keyLocks.Remove(key);
                keyLock.Semaphore.Dispose();
            }
        }
    }

    private sealed class KeyLock
    {
        public SemaphoreSlim Semaphore { get; } = new(1, 1);

        public int Users { get; set; }
    }

    private sealed class Releaser(SemaphoreSlimHelper<T> owner, T key, KeyLock keyLock) : IDisposable
    {
        private int _disposed;

        public void Dispose()
        {
            if (Interlocked.Exchange(ref _disposed, 1) == 0)
            {
                owner.Release(key, keyLock);
            }
        }
    }
}
