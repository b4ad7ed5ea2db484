using System.Collections.Generic;
using System.Threading.Tasks;
using NorveRix.Management.Assistants.Acmv;
using NorveRix.Models.Interfaces;

namespace NorveRix.Management.Interfaces.Assistants;

/// <summary>
/// Files are matched on fingerprint and size together, and the list return allows no match or
/// several matches for one pair. Writing takes a whole IFileAddPayload rather than separate values.
/// </summary>
public interface IAcmvAssistant
{
    /// <summary>
    /// Retrieves a list of acmv files based on the provided fingerprint and size.
    /// </summary>
    /// <param name="fingerprint">The fingerprint used to identify the acmv file.</param>
    /// <param name="size">The size of the acmv file.</param>
    /// <returns>A list of acmv files matching the provided fingerprint and size.</returns>
    List<AcmvFile> GetAcmvFiles(string fingerprint, long size);

    /// <summary>
    /// Writes an acmv file using the provided payload.
    /// </summary>
    /// <param name="payload">The payload containing the necessary information to write the acmv file.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    Task WriteAcmvFileAsync(IFileAddPayload payload);
}
