/*
 * Tracks Anidb lookups for a file identified by fingerprint and size: the attempt count, the time
 * of the last attempt, and whether it was found.
 */
namespace NorveRix.Database.User.Anidb;

public sealed class UserAnidbFileNotFoundStorageModel
{
    public UserAnidbFileNotFoundStorageModel()
    {
        Fingerprint = string.Empty;
    }

    public string Fingerprint { get; set; }

    public int Id { get; set; }

    public DateTime LastLookupAttempt { get; set; }

    public int LookupAttempts { get; set; }

    public long Size { get; set; }

    public bool WasFound { get; set; }
}
