/*
 * Encrypts and decrypts strings with Windows DPAPI scoped to the current user and stores the
 * ciphertext as Base64. Both public methods run their transform through ProcessWithErrorWrapping.
 * It turns any exception into an error log tagged with the calling member's name and returns an
 * empty string, so callers only see failure as empty output.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Models.ExtensionMethods;
using Serilog.Context;
using VaraniumSharp.Attributes;

namespace NorveRix.Management.Assistants.Encryption;

[AutomaticContainerRegistration(typeof(IEncryptionAssistant))]
public sealed class EncryptionAssistant : IEncryptionAssistant
{
    private readonly Serilog.ILogger _logger;

    public EncryptionAssistant(Serilog.ILogger logger)
    {
        _logger = logger.ForContext<EncryptionAssistant>();
    }

    public string DecryptUserData(string data, [CallerMemberName] string caller = "")
    {
        // Empty or null strings cannot be decrypted, return an empty string to prevent exceptions
        if (string.IsNullOrEmpty(data))
        {
            _logger.Debug("Empty string cannot be decrypted");
            return string.Empty;
        }

        // Reverses EncryptUserData by Base64-decoding, unprotecting for the current Windows user,
        // then converting the bytes back to text. Malformed Base64 or data protected under another
        // account throws here and comes back as an empty string.
        return ProcessWithErrorWrapping(data, caller, "decrypting", dataString
            => ProtectedData.Unprotect(Convert.FromBase64String(dataString), null, DataProtectionScope.CurrentUser)
                .GetString());
    }


    public string EncryptUserData(string data, [CallerMemberName] string caller = "")
    {
        return ProcessWithErrorWrapping(data, caller, "encrypting", dataString
            => Convert.ToBase64String(ProtectedData.Protect(dataString.GetBytes(), null,
                DataProtectionScope.CurrentUser)));
    }

    /// <summary>
    /// The functionType text only labels the log entry. The result is whatever the delegate
    /// returns, or empty on any exception.
    /// </summary>
    private string ProcessWithErrorWrapping(string data, string caller, string functionType,
        [NotNull] Func<string, string> functionToInvoke)
    {
        try
        {
            return functionToInvoke.Invoke(data);
        }
        catch (Exception ex)
        {
            // disposable
            using (LogContext.PushProperty("Caller", caller))
            {
                _logger.Error(ex, "Error occurred while executing {FunctionType} on user data.", functionType);
            }

            // error case, return empty string
            return string.Empty;
        }
    }
}
