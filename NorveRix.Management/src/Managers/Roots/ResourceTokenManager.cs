using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Tokens;
using Serilog;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Managers.Roots;

/// <summary>
/// A single shared instance, so every caller draws from the same pools.
/// </summary>
[AutomaticContainerRegistration(typeof(IResourceTokenManager), ServiceReuse.Singleton)]
public sealed class ResourceTokenManager : IResourceTokenManager
{
    /// <summary>
    /// Handles concurrent token generation for different processing handlers
    /// </summary>
    private readonly SemaphoreSlim _tokenGenerationSemaphore = new(1);

    private const int MaximumGenericTokens = 10;
    private readonly ConcurrentDictionary<char, BlockingCollection<ResourceProcessingToken>> _driveTokens;
    private readonly BlockingCollection<ResourceProcessingToken> _genericTokens;

    private readonly ILogger _logger;

    public ResourceTokenManager(ILogger logger)
    {
        _logger = logger.ForContext<ResourceTokenManager>();

        Tokens = [];
        _driveTokens = new ConcurrentDictionary<char, BlockingCollection<ResourceProcessingToken>>();
        _genericTokens = new BlockingCollection<ResourceProcessingToken>();

        GenerateGenericTokens();
    }

    /// <summary>
    /// Raised when someone requests that a token for any drive is generated
    /// </summary>
    public event EventHandler<char>? TokensGeneratedForDrive;

    /// <summary>
    /// The current collection of tokens
    /// </summary>
    public ObservableCollection<ResourceProcessingToken> Tokens { get; }

    /// <summary>
    /// Generates a specified number of tokens for a specified drive, ignoring token resources as a whole, meaning
    /// tokens for any current drive will be ignored
    /// </summary>
    /// <param name="driveLetter"></param>
    /// <param name="tokenCount"></param>
    /// <returns></returns>
    public int GenerateTokensForDrive(char driveLetter, int tokenCount)
    {
        var tokensGenerated = 0;

        try
        {
            //Don't wanna run parallel token operations
            _tokenGenerationSemaphore.Wait();

            // A missing drive gets an empty pool, so asking for zero tokens still registers the
            // drive and later GetDriveToken calls block instead of throwing.
            if (!_driveTokens.TryGetValue(driveLetter, out var tokens))
            {
                tokens = [];
                //This should never fail
                _driveTokens[driveLetter] = tokens;
            }

            //We don't want to override how many tokens are present on drive
            var tokensToGenerate = tokenCount - Tokens.Count(x => x.Type == TokenType.Drive && x.DriveLetter == driveLetter);
            tokensToGenerate = tokensToGenerate < 0 ? 0 : tokensToGenerate;

            //If nothing is in the collection, we can start at 1, if not, the maximum token number of the last token + 1 wil do it.
            var tokenNumber = tokens.Count == 0 ? 1 : tokens.Max(x => x.TokenNumber) + 1;
            _logger.Information("Generating {TokenCount} tokens for drive {DriveLetter}", tokensToGenerate,
                driveLetter);

            for (var i = 0; i < tokensToGenerate; i++)
            {
                var newToken = new ResourceProcessingToken
                {
                    DriveLetter = driveLetter,
                    Holder = nameof(ResourceTokenManager),
                    Type = TokenType.Drive,
                    Name = $"Drive: {driveLetter} - Token {tokenNumber}",
                    TokenNumber = tokenNumber
                };

                // Added to Tokens first so the observable list shows the token before it can be
                // borrowed from the pool.
                Tokens.Add(newToken);
                tokens.Add(newToken);
                tokensGenerated++;
                tokenNumber++;
            }

            //Notify other handlers that tokens were generated for the drive this token manager is checking.
            TokensGeneratedForDrive?.Invoke(this, driveLetter);
        }
        finally
        {
            _tokenGenerationSemaphore.Release();
        }

        return tokensGenerated;
    }

    /// <summary>
    /// Fetches the next available token for the specified drive.
    /// </summary>
    /// <param name="caller">Specifies the caller of the method for token identification purposes</param>
    /// <param name="driveLetter">The drive letter on which you operate in</param>
    /// <param name="cancellationToken">The cancellation token to cancel the task</param>
    /// <returns>Returns the token that you need to be returned back to the manager when you are finished processing</returns>
    /// <exception cref="ArgumentException">Thrown when there is no available tokens for the letter</exception>
    /// <exception cref="OperationCanceledException">Thrown when the token taking was cancelled</exception>
    public ResourceProcessingToken GetDriveToken(string caller, char driveLetter,
        CancellationToken cancellationToken = default)
    {
        //Very unlikely.
        if (!_driveTokens.TryGetValue(driveLetter, out var tokens))
        {
            // Thrown only for drives that never had GenerateTokensForDrive called; a drive with an
            // empty pool blocks instead.
            throw new ArgumentException($"There is currently no tokens available for the drive {driveLetter}");
        }

        // Blocks until a token is returned to this drive's pool or the cancellation token fires.
        var token = tokens.Take(cancellationToken);
        token.Holder = caller;
        return token;
    }

    /// <summary>
    /// Fetches the next available token for the specified drive.
    /// </summary>
    /// <param name="caller">Specifies the caller of the method for token identification purposes</param>
    /// <param name="driveLetter">The drive letter on which you operate in</param>
    /// <param name="timeout">The timespan after which to timeout the get operation if no tokens are available</param>
    /// <param name="cancellationToken">The cancellation token to cancel the task</param>
    /// <returns>Returns the token that you need to be returned back to the manager when you are finished processing</returns>
    /// <exception cref="ArgumentException">Thrown when there is no available tokens for the letter</exception>
    /// <exception cref="OperationCanceledException">Thrown when the token taking was cancelled</exception>
    /// <remarks>When timed out, the method will return NULL, so handle it yourself! Maybe even emit a warning</remarks>
    public ResourceProcessingToken? GetDriveTokenWithTimeout(string caller, char driveLetter, TimeSpan timeout,
        CancellationToken cancellationToken = default)
    {
        //Very unlikely.
        if (!_driveTokens.TryGetValue(driveLetter, out var tokens))
        {
            throw new ArgumentException($"There is currently no tokens available for the drive {driveLetter}");
        }

        ResourceProcessingToken? processingToken;
        // The timeout is passed in whole milliseconds, fractions being cut off; on timeout TryTake
        // leaves processingToken null, while cancellation throws OperationCanceledException.
        tokens.TryTake(out processingToken, (int)timeout.TotalMilliseconds, cancellationToken);

        //Might be null but that's intentional
        if (processingToken is not null)
        {
            processingToken.Holder = caller;
        }
            
        return processingToken;
    }

    public ResourceProcessingToken GetGenericToken(string caller, CancellationToken cancellationToken = default)
    {
        // Blocks with no timeout while all generic tokens are borrowed.
        var token = _genericTokens.Take(cancellationToken);
        token.Holder = caller;
        return token;
    }

    /// <summary>
    /// Removes tokens for a drive. It will remove the last tokens in the queue, should never be used
    /// when there is no tokens in the queue
    /// </summary>
    /// <param name="driveLetter"></param>
    /// <param name="tokenCount">How many tokens should remain on the drive. Must be lower than the current amount of tokens on a drive</param>
    public void RemoveTokensForDrive(char driveLetter, int tokenCount)
    {
        // This method does not take the generation semaphore, so it can run alongside
        // GenerateTokensForDrive on the same pool.
        if (!_driveTokens.TryGetValue(driveLetter, out var tokens))
        {
            _logger.Warning("Could not remove tokens for {DriveLetter} as there are no tokens for the drive",
                driveLetter);
            return;
        }

        // Borrowed tokens are counted as well, so the drive ends with tokenCount tokens; e.g. 5
        // tokens and tokenCount 2 takes 3.
        var tokensToTake = Tokens.Count(x => x.Type == TokenType.Drive && x.DriveLetter == driveLetter) - tokenCount;

        // Takes from the front of the queue, so the oldest idle tokens go first; if fewer than
        // tokensToTake are idle, Take blocks until borrowed tokens come back. A tokenCount at or
        // above the current count removes nothing.
        for (var i = tokensToTake; i > 0; i--)
        {
            var token = tokens.Take();
            Tokens.Remove(token);
            _logger.Information("Token was removed for drive {DriveLetter}", driveLetter);
        }
    }

    /// <summary>
    /// Returns a token back to the token manager for reuse
    /// </summary>
    /// <param name="token"></param>
    public void ReturnToken(ResourceProcessingToken token)
    {
        try
        {
            switch (token.Type)
            {
                case TokenType.Generic:
                    // The holder is reset before the token re-enters the pool so the next taker
                    // overwrites a manager-owned name.
                    token.Holder = nameof(ResourceTokenManager);
                    _genericTokens.Add(token);
                    break;
                case TokenType.Drive:
                    token.Holder = nameof(ResourceTokenManager);

                    if (token.DriveLetter is null)
                    {
                        throw new InvalidOperationException("Attempting to return drive token without a drive letter");
                    }

                    // Indexing throws KeyNotFoundException for a drive never generated, which the
                    // catch below only logs, so the token is dropped and the pool shrinks by one.
                    _driveTokens[token.DriveLetter.Value]
                        .Add(token); //Should never be null or the drive this is from will not have tokens
                    break;
                default:
                    throw new ArgumentOutOfRangeException($"{token.Type} is not a handled token type");
            }
        }
        catch (Exception e)
        {
            _logger.Error(e, "An error occurred while token {TokenName} was being returned", token.Name);
        }
    }

    /// <summary>
    /// Generates generic tokens only
    /// </summary>
    private void GenerateGenericTokens()
    {
        try
        {
            _tokenGenerationSemaphore.Wait();

            // Called once from the constructor, when the pool is empty, so this yields exactly
            // MaximumGenericTokens tokens numbered 1 to 10.
            var tokensToGenerate = MaximumGenericTokens - _genericTokens.Count;
            tokensToGenerate = tokensToGenerate < 0 ? 0 : tokensToGenerate;

            _logger.Information("Generating {TokenCount} generic tokens", tokensToGenerate);
            var startCurrent = _genericTokens.Count + 1;

            for (var i = 0; i < tokensToGenerate; i++)
            {
                var token = new ResourceProcessingToken
                {
                    Name = $"Generic Token {startCurrent}",
                    Holder = nameof(ResourceTokenManager),
                    Type = TokenType.Generic
                };

                _genericTokens.Add(token);
                Tokens.Add(token);

                startCurrent++;
            }

            _logger.Debug("Token generation completed");
        }
        finally
        {
            _tokenGenerationSemaphore.Release();
        }
    }
}
