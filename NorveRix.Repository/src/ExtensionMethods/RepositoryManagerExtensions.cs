using NorveRix.Models.Anidb;
using NorveRix.Models.Anime;
using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Repository.Interfaces;
using NorveRix.Repository.Interfaces.AniList;
using NorveRix.Repository.Interfaces.Anidb;

namespace NorveRix.Repository.ExtensionMethods
{
    /// <summary>
    ///     Provides extension methods for the IRepositoryManager interface.
    /// </summary>
    public static class RepositoryManagerExtensions
    {
        /// <summary>
        ///     Asynchronously retrieves the main title for a given Anidb ID.
        /// </summary>
        /// <param name="repositoryManager">The repository manager.</param>
        /// <param name="anidbId">The Anidb ID.</param>
        /// <returns>(string) The main title, or "Unknown" if not found.</returns>
        public static async Task<string> RetrieveAnidbTitleForIdAsync(
            this IRepositoryManager repositoryManager,
            int anidbId)
        {
            IAnidbAnimeRepository repository =
                repositoryManager.RetrieveRepository<IAnidbAnimeRepository, DomainAnime>();

            AnidbTitleCollection? titles = await repository.GetTitlesByIdAsync(anidbId)
                .ConfigureAwait(false);

            // A collection that exists but holds no titles is treated like a missing one, so the
            // lookup falls through to the anime record's own titles instead of returning an empty
            // main title.
            if (titles is not null && titles.Titles.Count != 0)
            {
                return titles.GetMainTitle();
            }

            // This second lookup runs only when the title collection gave nothing; a missing anime
            // record and a record without other titles both end in Unknown.
            DomainAnimeTitles? domainTitles = (await repository.GetByIdAsync(anidbId))?.OtherTitles;

            if (domainTitles is null)
            {
                return StaticStrings.Unknown;
            }

            // Prioritize English titles
            if (domainTitles.HasEnglish)
            {
                // Each list is read at index zero only after its Has flag is checked, so the order
                // English, Japanese, synonyms decides which language wins when several exist.
                return domainTitles.English[0];
            }

            // Then Japanese titles
            if (domainTitles.HasJapanese)
            {
                return domainTitles.Japanese[0];
            }

            // Finally synonyms
            return domainTitles.HasSynonyms ? domainTitles.Synonyms[0] : StaticStrings.Unknown;
        }

        /// <summary>
        ///     Asynchronously retrieves the main title for a given AniList ID.
        /// </summary>
        /// <param name="repositoryManager">The repository manager.</param>
        /// <param name="aniListId">The AniList ID.</param>
        /// <returns>(string) The main title, or an empty string if not found.</returns>
        public static async Task<string> RetrieveAniListTitleForIdAsync(
            this IRepositoryManager repositoryManager,
            int aniListId)
        {
            IAniListAnimeRepository repository =
                repositoryManager.RetrieveRepository<IAniListAnimeRepository, DomainAnime>();

            // Unlike the Anidb lookup, a missing AniList title gives an empty string rather than
            // Unknown, so callers must test for empty.
            return await repository.GetAniListTitleByIdAsync(aniListId).ConfigureAwait(false) ?? string.Empty;
        }
    }
}
