using System;
using System.Security.Cryptography;
using System.Threading.Tasks;
using SharpHash;

namespace NorveRix.Management.Interfaces.Assistants;

public interface IHashAssistant
{
    /// <summary>
    /// Read the valid flag before trusting the md5, sha1 or crc32 values.
    /// </summary>
    Task<(bool valid, string md5, string sha1, string crc32)> CalculateHashAsync(string filePath,
        Action<int> progressUpdateFunc);

    Task<string> CalculateXxHashAsync(string filePath);
}
