/*
 * Encrypts and decrypts user data strings. Unless a caller is passed explicitly, the compiler
 * fills in the calling member's name.
 */
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace NorveRix.Management.Interfaces.Assistants;

public interface IEncryptionAssistant
{
    string DecryptUserData(string data, [CallerMemberName] string caller = "");

    string EncryptUserData(string data, [CallerMemberName] string caller = "");
}
