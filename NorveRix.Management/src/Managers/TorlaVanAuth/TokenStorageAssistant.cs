/*
 * Keeps access and refresh tokens as encrypted strings in a computer-specific setting, with one
 * TokenOptions record per token name, and decrypts them when they are read back. Both store
 * methods go through UpdateAndStoreToken, which loads the existing record, replaces only the token
 * being stored and saves the whole record again, so storing an access token keeps the stored
 * refresh token. Retrieval loads the same record and decrypts the requested field. A missing or
 * empty access token gives null, and a missing or empty refresh token gives an empty string.
 */
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Models.SettingPersistence;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using VaraniumSharp.Oidc.Interfaces;
using VaraniumSharp.Oidc.Models;

namespace NorveRix.Management.Managers.TorlaVanAuth;

[AutomaticContainerRegistration(typeof(ITokenStorage), ServiceReuse.Singleton)]
public sealed class TokenStorageAssistant : ITokenStorage
{
    private readonly IEncryptionAssistant _encryptionAssistant;
    private readonly ILogger _logger;
    private readonly ISettingManager _settingManager;

    public TokenStorageAssistant(ISettingManager settingManager, ILogger logger, IEncryptionAssistant encryptionAssistant)
    {
        _settingManager = settingManager;
        _encryptionAssistant = encryptionAssistant;
        _logger = logger.ForContext<TokenStorageAssistant>();
    }

    public async Task<TokenData> RetrieveAccessTokenAsync(string tokenName)
    {
        var retrieveTokens = await RetrieveTokensAsync(tokenName).ConfigureAwait(false);

        TokenData? tokenData = null;
        // A missing record and an empty stored value both reach the else branch, which leaves
        // tokenData null.
        if(!string.IsNullOrEmpty(retrieveTokens?.AccessToken))
        {
            try
            {
                // Any exception from decryption or from building TokenData is logged and
                // swallowed, so a corrupt stored value also yields null.
                tokenData = new TokenData(_encryptionAssistant.DecryptUserData(retrieveTokens.AccessToken));
            }
            catch(Exception e)
            {
                _logger.Error(e, "Token retrieved from the database was invalid");
            }
        }
        else
        {
            _logger.Verbose("Access token could not be found in the data store");
        }

        return tokenData;
    }

    public async Task<string> RetrieveRefreshTokenAsync(string tokenName)
    {
        var retrieveTokens = await _settingManager.LoadComputerSpecificSettingAsync<TokenOptions>(tokenName)
                                                  .ConfigureAwait(false);

        return string.IsNullOrEmpty(retrieveTokens?.RefreshToken)
            ? string.Empty
            : _encryptionAssistant.DecryptUserData(retrieveTokens.RefreshToken);
    }

    public async Task StoreAccessTokenAsync(string tokenName, string accessToken)
    {
        await UpdateAndStoreToken(tokenName, accessToken, true).ConfigureAwait(false);
    }

    public async Task StoreRefreshTokenAsync(string tokenName, string refreshToken)
    {
        await UpdateAndStoreToken(tokenName, refreshToken, false);
    }

    private async Task<TokenOptions?> RetrieveTokensAsync(string tokenName)
    {
        return await _settingManager.LoadComputerSpecificSettingAsync<TokenOptions>(tokenName).ConfigureAwait(false);
    }

    private async Task UpdateAndStoreToken(string tokenName, string token, bool isAccessToken)
    {
        // Reading first matters, because saving a fresh TokenOptions would overwrite the other
        // token with an empty string.
        var tokenInformation = await RetrieveTokensAsync(tokenName);
        if(tokenInformation == null)
        {
            tokenInformation = new TokenOptions();
        }

        if(isAccessToken)
        {
            tokenInformation.AccessToken = _encryptionAssistant.EncryptUserData(token);
        }
        else
        {
            tokenInformation.RefreshToken = _encryptionAssistant.EncryptUserData(token);
        }

        // The setting key is the token name, the same key that the load calls use.
        var persistToken = new DomainSettingModel(tokenName);
        persistToken.SetValue(tokenInformation);
        await _settingManager.SaveComputerSpecificSettingAsync(persistToken).ConfigureAwait(false);
    }
}
