using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FileProcessing;
using NorveRix.Models.Files;

namespace NorveRix.Management.ExtensionMethods;

/// <summary>
///     Provides extension methods for the <see cref="IMappingAssistant" /> service
/// </summary>
public static class MappingAssistantExtensions
{
    /// <summary>
    ///     Attempts to retrieve the anime id for the specified file from the database and takes the episode type into account
    /// </summary>
    /// <param name="mappingAssistant">Specifies the mapping assistant</param>
    /// <param name="knownFile">Specifies the known anime file</param>
    /// <param name="ticket">Specifies the ticket which encapsulates information pertaining to the processing of the file</param>
    /// <param name="step">Specifies the current step in the file processing</param>
    /// <returns>The anime id to which the known file belongs</returns>
    public static async Task<int> ProviderIdLookupAsync(this IMappingAssistant mappingAssistant,
        DomainKnownFileModel? knownFile, ProcessingTicket ticket, FileProcessingStep step)
    {
        // The tuple pattern only matches when the lookup returns a non-null pair, so a missing
        // mapping falls through to 0 just like a null file.
        if (knownFile is not null &&
            await mappingAssistant.RetrieveProviderMappingAsync(knownFile.AnidbAnimeId, knownFile.EpisodeNumber, knownFile.EpisodeType)
                .ConfigureAwait(continueOnCapturedContext: false) is var (anidbId, mapEntry))
        {
            // Success is logged on the ticket only when an id was found; a miss adds no log entry.
            ticket.Log.AddEntry(OperationState.Success, step,
                $"File belongs to anime {anidbId} - {mapEntry.ProviderTitle}");
            return anidbId;
        }

        // 0 means "no anime found" and callers must treat it as such.
        return 0;
    }
}
