/*
 * Hands out processing tokens, either for a drive letter or generic, which callers hand back
 * through ReturnToken. Each drive's tokens are generated or removed by count.
 */
using System.Collections.ObjectModel;
using NorveRix.Models.Tokens;

namespace NorveRix.Management.Interfaces.Managers;

public interface IResourceTokenManager
{
    ObservableCollection<ResourceProcessingToken> Tokens { get; }
    
    /// <summary>
    /// The event carries the letter of the drive whose tokens were generated.
    /// </summary>
    event EventHandler<char> TokensGeneratedForDrive;

    ResourceProcessingToken GetDriveToken(string caller, char driveLetter, CancellationToken cancellationToken);

    /// <summary>
    /// Works like GetDriveToken but also takes a timeout.
    /// </summary>
    ResourceProcessingToken GetDriveTokenWithTimeout(string caller, char driveLetter, TimeSpan timeout,
        CancellationToken cancellationToken);

    ResourceProcessingToken GetGenericToken(string caller, CancellationToken cancellationToken);

    void ReturnToken(ResourceProcessingToken token);
    
    /// <summary>
    /// These internal members can only be reached from code in the same assembly.
    /// </summary>
    internal int GenerateTokensForDrive(char driveLetter, int tokenCount);
    
    internal void RemoveTokensForDrive(char driveLetter, int tokenCount);
}
