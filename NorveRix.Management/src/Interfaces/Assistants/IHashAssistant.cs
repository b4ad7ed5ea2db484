using System;
using System.Security.Cryptography;
using System.Threading.Tasks;
using SharpHash;

namespace NorveRix.Management.Interfaces.Assistants;

public interface IHashAssistant
{
    /// <summary>
    /// Read the valid flag before trusting the crc32, ed2k or xxhash values.
    /// </summary>
    Task<(bool, string crc32, string ed2k, string xxhash)> CalculateHashAsync(string filePath,
        Action<int> progressUpdateFunc);

    Task<string> CalculateXxHashAsync(string filePath);
}
