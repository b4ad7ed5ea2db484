using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NorveRix.Database.Context;
using NorveRix.Database.Interfaces;
using NorveRix.Models.Anime;
using NorveRix.Models.Character;
using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.Interfaces;
using NorveRix.Models.Seiyuu;
using NorveRix.Repository.Utilities;
using NorveRix.Settings.Interfaces.Performance;
using Microsoft.EntityFrameworkCore;
using N.EntityFrameworkCore.Extensions;
using VaraniumSharp.Attributes;

namespace NorveRix.Repository.ExtensionMethods;

/// <summary>
///     This gives you generic methods to generate anime, character and seiyuu
///     placeholders. Means that whenever an anime contains a character or a
///     character contains a seiyuu that is not part of the dataset, we can make
///     sure that a placeholder exists
/// </summary>
public static class HyperContextExtensionMethods
{
    /// <summary>
    ///     One way or another, anime ids are always present. And it is the
    ///     starting point of things. So we can have any performance for all
    /// </summary>
    /// <typeparam name="T">
    ///     The storage model that we need to see placeholders on an entity table
    ///     for
    /// </typeparam>
    /// <typeparam name="TX">
    ///     the domain model that the storage model is based
    ///     off.
    /// </typeparam>
    public static async Task GenerateAnimePlaceholdersAsync<T, TX>(
        this HyperContext context,
        IPerformanceManager performanceManager,
        IList<int> animeIdsToGenerate,
        IQueryable<T> animeTableQueryable,
        DataProviders provider,
        Func<DomainAnime, T> createNewStorageModel)
        where T : class, IStorageModel<TX> where TX : class, IDatabaseEntity
    {
        // Only ids that are already stored are read back. The difference below then leaves only
        // the anime that still need a row.
        var storedAnimeIds =
            await animeTableQueryable
                .Where(x => animeIdsToGenerate.Contains(x.Id))
                .Select(x => x.Id).ToListAsync()
                .ConfigureAwait(false);

        // Except also drops duplicate ids, so an id listed twice gets only one placeholder and the
        // bulk insert does not hit a duplicate key.
        var missingIds = animeIdsToGenerate.Except(storedAnimeIds);
        var placeholders = new ConcurrentBag<T>();

        // Each worker adds to a ConcurrentBag because a plain list cannot take adds from several
        // threads at once.
        Parallel.ForEach(missingIds,
            performanceManager.GetParallelOptionsForMaxThreads(CancellationToken.None),
            animeId =>
            {
                // The title is empty and IsPlaceholder is set, so later imports can tell this row
                // from real data and fill it in.
                var model = new DomainAnime
                {
                    Id = animeId, Title = string.Empty, Provider = provider,
                    LastUpdate = DateTime.Now, IsPlaceholder = true
                };

                placeholders.Add(createNewStorageModel(model));
            });
        // The insert runs even when no id is missing, in which case it is given an empty
        // collection.
        await context.BulkInsertAsync(placeholders).ConfigureAwait(false);
    }

    /// <summary>
    ///     Character is a 1-1 with seiyuu, so we can have the same model,
    ///     is placeholder or not
    /// </summary>
    /// <param name="context">Context the method is part of</param>
    /// <param name="characterQuery">You speed up the search by </param>
    /// <param name="isPlaceholder">
    ///     whether or not the model is a
    ///     placeholder, so that we can declare differences between user models
    ///     or not.
    /// </param>
    /// <param name="models">Anime Models that need seiyuu</param>
    /// <typeparam name="T">
    ///     The SQL model that the method works on (Primary Character
    ///     Table)
    /// </typeparam>
    /// <typeparam name="TX">The Model that the T is based off.</typeparam>
    public static async Task GenerateCharacterPlaceholderAsync<T, TX>(
        this HyperContext context,
        IList<DomainAnime> models,
        IQueryable<T> characterQuery,
        IPerformanceManager performanceManager,
        Func<DomainCharacter, T> createNewStorageModel,
        bool isPlaceholder
    )
        where T : class, IStorageModel<TX>
        where TX : class, ICharacterStorageEntity
    {
        // The provider of the first anime is applied to every new placeholder, so all anime passed
        // in are expected to share one provider. An empty list throws here.
        var provider = models[0].Provider;
        var characterIds = models.SelectMany(x => x.Characters)
            .Select(x => x.Id).Distinct().ToList();

        // Existing entries are loaded in batches of BatchSize ids, so a large id list is not sent
        // as one huge IN clause.
        var existingStorageModels =
            await AssociationLoader<T, TX>.LoadAssociatedEntriesAsync(
                characterQuery, characterIds, performanceManager.BatchSize)
                .ConfigureAwait(false);

        var existingDomainModels =
            existingStorageModels.Select(x => x.GetReadmodel()).ToList();

        var updatedModels = new ConcurrentBag<T>();
        var newModels = new ConcurrentBag<T>();

        Parallel.ForEach(characterIds,
            performanceManager.GetParallelOptionsForMaxThreads(CancellationToken.None),
            id =>
            {
                var animeForCharacter = models.Where(x =>
                        x.Characters.Exists(z => z.Id == id))
                    .ToList();

                // Each id from characterIds appears exactly once in the loop, so each existing
                // read model is touched by only one parallel worker.
                var characterModel = existingDomainModels.Find(x => x.Id == id);

                if (characterModel != null)
                {
                    // update to the storage model
                    var animeIdsToAdd = animeForCharacter.Select(x => x.Id);

                    var missingIds = animeIdsToAdd
                        .Except(characterModel.Animeography.Select(x => x.Id))
                        .ToList();

                    // A character already linked to every anime in this batch is neither updated
                    // nor inserted, so repeated runs over the same anime do not rewrite rows.
                    if (missingIds.Count != 0)
                    {
                        var missingDomainModels = animeForCharacter
                            .Where(x => missingIds.Contains(x.Id));

                        characterModel.Animeography.AddRange(
                            missingDomainModels.Select(x =>
                                new DomainOgraphyEntry
                                {
                                    Id = x.Id, Name = x.Title,
                                    Provider = x.Provider,
                                    RoleType = x.Characters.First(z =>
                                            z.Id == characterModel.Id)
                                        .CharacterType
                                }));

                        // The read model was built from this storage entry, so a matching id
                        // always exists here and First does not throw.
                        var model = existingStorageModels.First(x =>
                            x.Id == characterModel.Id);

                        // The domain read model is pushed back onto the tracked storage entity
                        // that was loaded, so the bulk update writes the existing row instead of
                        // creating a new one.
                        model.Update(characterModel);
                        updatedModels.Add(model);
                        return;
                    }
                }
                else
                {
                    // Use the first one will suffice, since we are trying to generate
                    // new models.
                    var anime = animeForCharacter[0];
                    // animeForCharacter came from anime that list this id among their characters, so
                    // it has at least one entry and First finds the character in it.
                    var charModel = anime.Characters.First(x => x.Id == id);

                    // Placeholder needs seiyuu, and we have no data, so we need to
                    // see the first anime model and clone from there.
                    var domainModel = new DomainCharacter(charModel, anime.Id,
                            charModel.CharacterType, anime.LastUpdate)
                        { IsPlaceholder = isPlaceholder, Provider = provider };

                    // The animeography covers every anime in the batch that lists the character,
                    // the first anime included, so a new placeholder starts with all links this
                    // batch knows of.
                    domainModel.Animeography.AddRange(animeForCharacter.Select(x =>
                        new DomainOgraphyEntry
                        {
                            Id = x.Id, Name = x.Title,
                            Provider = x.Provider,
                            RoleType = x.Characters.First(z =>
                                    z.Id == charModel.Id)
                                .CharacterType
                        }));

                    newModels.Add(createNewStorageModel(domainModel));
                }
            });


        // The updates are written before the inserts. Both sets are gathered first and written
        // only after the parallel loop has finished, because the context is not used from several
        // threads.
        if (!updatedModels.IsEmpty)
        {
            await context.BulkUpdateAsync(updatedModels)
                .ConfigureAwait(false);
        }

        if (!newModels.IsEmpty)
        {
            await context.BulkInsertAsync(newModels).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Adds placeholders for seiyuu entries
    /// </summary>
    /// <param name="context">The database context</param>
    /// <param name="models">The anime model list</param>
    /// <param name="seiyuuQuery">Query for existing seiyuu entries</param>
    /// <param name="performanceManager">Settings manager</param>
    /// <param name="createNewStorageModel">
    /// Function to create new storage models
    /// </param>
    /// <param name="isPlaceholder">
    /// Whether these are placeholder entries
    /// </param>
    /// <typeparam name="T">Storage model type</typeparam>
    /// <typeparam name="TX">Domain model type</typeparam>
    public static async Task GenerateSeiyuuPlaceholders<T, TX>(
        this HyperContext context,
        IList<DomainAnime> models,
        IQueryable<T> seiyuuQuery,
        IPerformanceManager performanceManager,
        Func<DomainSeiyuu, T> createNewStorageModel,
        bool isPlaceholder)
        where T : class, IStorageModel<TX>
        where TX : class, ISeiyuuStorageEntity
    {
        // As with characters, the first anime decides the provider for every new seiyuu, and an
        // empty list throws.
        var provider = models[0].Provider;
        var seiyuuIds = models.SelectMany(x => x.Characters)
            .SelectMany(x => x.Seiyuu)
            .Select(x => x.Id).Distinct().ToList();

        var existingStorageModels =
            await AssociationLoader<T, TX>.LoadAssociatedEntriesAsync(
                seiyuuQuery, seiyuuIds, performanceManager.BatchSize)
                .ConfigureAwait(false);

        var existingDomainModels =
            existingStorageModels.Select(x => x.GetReadmodel()).ToList();

        var updatedModels = new ConcurrentBag<T>();
        var newModels = new ConcurrentBag<T>();

        Parallel.ForEach(seiyuuIds,
            performanceManager.GetParallelOptionsForMaxThreads(CancellationToken.None),
            id =>
            {
                // These are the anime in which this seiyuu voices at least one character. Because
                // the id came from these anime, the list is never empty.
                var animeForSeiyuu = models.Where(x =>
                        x.Characters.Exists(z => z.Seiyuu
                            .Exists(t => t.Id == id)))
                    .ToList();

                var seiyuuModel = existingDomainModels.Find(x => x.Id == id);

                if (seiyuuModel != null)
                {
                    // seiyuu doesn't change, but can be used to find missing
                    // associations in between.
                    var updatedModel =
                        UpdateSeiyuuModelWithMissingRoles(animeForSeiyuu,
                            seiyuuModel, existingStorageModels);

                    // A null result means every role was already stored, so nothing is written for
                    // this seiyuu.
                    if (updatedModel != null)
                    {
                        updatedModels.Add(updatedModel);
                    }
                }
                else
                {
                    //Since I am making a new model we need to make sure
                    // everything
                    // is there

                    // Use the first one will suffice, since we are trying to generate
                    // new models.
                    var anime = animeForSeiyuu[0];
                    var characters = anime.Characters
                        .Where(x => x.Seiyuu.Exists(z => z.Id == id))
                        .ToList();

                    var seiyuu = characters[0]
                        .Seiyuu
                        .First(x => x.Id == id);

                    // Placeholder needs seiyuu, and we have no data, so we need to
                    // see the first anime model and clone from there.
                    var domainModel = new DomainSeiyuu(seiyuu,
                            characters[0].Id, anime.Id, anime.LastUpdate)
                        { IsPlaceholder = isPlaceholder, Provider = provider };

                    domainModel.Roles.AddRange(characters.Skip(1).Select(x =>
                        new DomainSeiyuuRole
                        {
                            AnimeId = anime.Id,
                            AnimeTitle = anime.Title,
                            CharacterId = x.Id,
                            CharacterName = x.CharacterName,
                            RoleType = x.CharacterType
                        }));

                    // Add to rest of ograph
                    var otherAnimeToConsider = animeForSeiyuu
                        .Except(new List<DomainAnime> { anime });

                    foreach (var characterAnime in otherAnimeToConsider)
                    {
                        var arg = characterAnime.Characters.Where(x =>
                            x.Seiyuu.Exists(z => z.Id == seiyuu.Id));

                        domainModel.Roles.AddRange(arg.Select(x =>
                            new DomainSeiyuuRole
                            {
                                AnimeId = characterAnime.Id,
                                AnimeTitle = characterAnime.Title,
                                CharacterId = x.Id,
                                CharacterName = x.CharacterName,
                                RoleType = x.CharacterType
                            }));
                    }

                    newModels.Add(createNewStorageModel(domainModel));
                }
            });

        if (!updatedModels.IsEmpty)
        {
            await context.BulkUpdateAsync(updatedModels)
                .ConfigureAwait(false);
        }

        if (!newModels.IsEmpty)
        {
            await context.BulkInsertAsync(newModels).ConfigureAwait(false);
        }
    }

    public static async Task GenerateSimpleSeiyuuPlaceholder<T, TX>(
        this HyperContext context,
        IList<DomainCharacter> characters,
        IQueryable<T> seiyuuQuery,
        IPerformanceManager performanceManager,
        Func<DomainShortSeiyuuInformation,
            DateTime, T> createNewSeiyuu
    )
        where T : class, IStorageModel<TX>
        where TX : class, ISeiyuuStorageEntity
    {
        // The ids come from an extension method, while the models below are deduplicated with
        // Distinct. If the short seiyuu type does not compare by value, the same id can appear
        // more than once in this list, and First still takes the earliest one.
        var seiyuuIds = characters.GetSeiyuuIds();
        var seiyuu = characters.SelectMany(x => x.Seiyuu)
            .Distinct().ToList();

        var storedSeiyuu = await AssociationLoader<T, TX>
            .LoadAssociatedEntriesAsync(seiyuuQuery, seiyuuIds,
                performanceManager.BatchSize)
            .ConfigureAwait(false);


        var storedIds = storedSeiyuu.Select(x => x.Id);
        // Only seiyuu whose ids are not stored yet get a placeholder. Stored ones are left
        // untouched, so this method never updates rows.
        var missingIds = seiyuuIds.Except(storedIds);
        var entriesToAdd = new ConcurrentBag<T>();


        Parallel.ForEach(missingIds,
            performanceManager.GetParallelOptionsForMaxThreads(CancellationToken.None),
            id =>
            {
                var seiyuuModel = seiyuu.First(x => x.Id == id);
                // The LastUpdate of the first character that references this seiyuu becomes the
                // placeholder's timestamp.
                var first = characters.First(x => x.Seiyuu.Contains(seiyuuModel));

                entriesToAdd.Add(createNewSeiyuu(seiyuuModel, first.LastUpdate));
            });


        if (!entriesToAdd.IsEmpty)
        {
            await context.BulkInsertAsync(entriesToAdd)
                .ConfigureAwait(false);
        }
    }

    public static async Task GenerateSimpleCharacterPlaceholder<T, TX>(
        this HyperContext context,
        IList<DomainSeiyuu> seiyuu,
        IQueryable<T> characterQuery,
        IPerformanceManager performanceManager,
        Func<DomainSeiyuuRole, DateTime, T>
            createNewCharacter
    )
        where T : class, IStorageModel<TX>
        where TX : class, ICharacterStorageEntity
    {
        var characterIds = seiyuu.GetCharacterIds();
        var roles = seiyuu.SelectMany(x => x.Roles).Distinct().ToList();

        var storedCharacters = await AssociationLoader<T, TX>
            .LoadAssociatedEntriesAsync(characterQuery, characterIds,
                performanceManager.BatchSize)
            .ConfigureAwait(false);


        var storedIds = storedCharacters.Select(x => x.Id);
        // Same rule as for seiyuu: missing character ids are inserted and stored ones are left
        // alone.
        var missingIds = characterIds.Except(storedIds);
        var entriesToAdd = new ConcurrentBag<T>();


        Parallel.ForEach(missingIds,
            performanceManager.GetParallelOptionsForMaxThreads(CancellationToken.None),
            id =>
            {
                // Several roles can share a character id, for example the same character voiced in
                // different anime. The first role found supplies the placeholder data.
                var characterModel = roles.First(x => x.CharacterId == id);
                // Contains checks by the role type's equality, which is the same comparison
                // Distinct used when building roles.
                var first = seiyuu.First(x =>
                    x.Roles.Contains(characterModel));

                entriesToAdd.Add(
                    createNewCharacter(characterModel, first.LastUpdate));
            });


        if (!entriesToAdd.IsEmpty)
        {
            await context.BulkInsertAsync(entriesToAdd)
                .ConfigureAwait(false);
        }
    }


    /// <summary>
    /// Updates a seiyuu model with missing role information
    /// </summary>
    /// <typeparam name="T">The storage model type</typeparam>
    /// <typeparam name="TX">The database entity type</typeparam>
    /// <param name="animeForSeiyuu">List of anime models</param>
    /// <param name="seiyuuModel">The seiyuu model to update</param>
    /// <param name="existingStorageModels">Collection of existing storage</param>
    /// <returns>Updated storage model if changes are present, null otherwise</returns>
    private static T? UpdateSeiyuuModelWithMissingRoles<T, TX>(
        List<DomainAnime> animeForSeiyuu, TX seiyuuModel,
        IReadOnlyCollection<T> existingStorageModels)
        where T : class, IStorageModel<TX>
        where TX : class, ISeiyuuStorageEntity
    {
        var hasChanges = false;
        foreach (var anime in animeForSeiyuu)
        {
            var characters = anime.Characters
                .Where(x => x.Seiyuu.Exists(z =>
                    z.Id == seiyuuModel.Id)).ToList();

            var characterIds = characters.Select(x => x.Id);

            // A role counts as present only if both the anime id and the character id match, so
            // the same character in another anime does not hide a missing role.
            var matchingEntries = seiyuuModel.Roles
                .Where(x => x.AnimeId == anime.Id &&
                            characterIds.Contains(x.CharacterId));

            var entriesToMatch = characters.Where(x => matchingEntries
                .Any(z => z.CharacterId == x.Id));

            // The characters left over are those this seiyuu voices in the anime with no stored
            // role yet.
            var missing = characters.Except(entriesToMatch).ToList();

            if (missing.Count != 0)
            {
                // Create roles for missing characters
                seiyuuModel.Roles.AddRange(missing.Select(x =>
                    new DomainSeiyuuRole
                    {
                        AnimeId = anime.Id,
                        AnimeTitle = anime.Title,
                        CharacterId = x.Id,
                        CharacterName = x.CharacterName,
                        RoleType = x.CharacterType
                    }));

                hasChanges = true;
            }
        }

        if (!hasChanges)
        {
            return null;
        }

        // Find and update the corresponding storage model
        var storageModel = existingStorageModels
            .First(x => x.Id == seiyuuModel.Id);

        storageModel.Update(seiyuuModel);
        return storageModel;
    }
}
