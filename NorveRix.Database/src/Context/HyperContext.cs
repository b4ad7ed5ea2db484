/*
 * Defines the Entity Framework Core context that maps the AniDB, AniList, MyAnimeList, image,
 * anime-mapping and user storage models onto SQL Server tables. OnConfiguring supplies a SQL
 * Server connection only when the caller's options have not already configured one.
 * OnModelCreating runs one group of static builder methods per data source, so keys, indexes and
 * relationships are set for every entity before the optional customization callback runs last. The
 * DbSet properties expose each mapped entity for queries and change tracking.
 */
using System.Diagnostics.CodeAnalysis;
using NorveRix.Database.Anidb;
using NorveRix.Database.AnimeMapping;
using NorveRix.Database.AniList;
using NorveRix.Database.Images;
using NorveRix.Database.MyAnimeList;
using NorveRix.Database.User.Anidb;
using NorveRix.Database.User.AniList;
using NorveRix.Database.User.Blacklist;
using NorveRix.Database.User.Data;
using NorveRix.Database.User.Files;
using NorveRix.Database.User.Queue;
using NorveRix.Database.User.Roots;
using NorveRix.Database.User.Settings;
using NorveRix.Database.User.WatchHistory;
using Microsoft.EntityFrameworkCore;

namespace NorveRix.Database.Context;

/// <summary>
/// Excluded from code coverage reports; the class holds mapping configuration rather than logic.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class HyperContext : DbContext
{
    /// <summary>
    /// Fallback connection string, used by the parameterless constructor and by OnConfiguring when
    /// the stored connection string is null.
    /// </summary>
    private const string HardcodedConnectionString = @"Data Source=(LocalDB)\mssqllocaldb;Integrated Security=True;Initial Catalog=NorveRixDatabase;AttachDbFileName=d:\NORVERIXDevData\Database\NorveRixDatabase.mdf";
    
    /// <summary>
    /// Connection string passed to UseSqlServer in OnConfiguring; it is ignored whenever the
    /// supplied options are already configured.
    /// </summary>
    private readonly string _connectionString;

    /// <summary>
    /// Optional callback invoked at the end of OnModelCreating with this context and the builder,
    /// letting a caller adjust or override the default mapping.
    /// </summary>
    private readonly Action<HyperContext, ModelBuilder>? _customizeModel;
    
    /// <summary>
    /// Parameterless constructor, so the context can be created without options; OnConfiguring then
    /// connects with the fallback string.
    /// </summary>
    public HyperContext()
    {
        // ExpandEnvironmentVariables replaces each %NAME% token with that variable's value and
        // leaves tokens for unset variables as written, so a string without tokens passes through
        // unchanged.
        _connectionString = Environment.ExpandEnvironmentVariables(HardcodedConnectionString);
    }

    /// <summary>
    /// Uses a caller-supplied connection string; environment variables in it are expanded the same
    /// way as in the parameterless constructor.
    /// </summary>
    public HyperContext(string connectionString)
    {
        _connectionString = Environment.ExpandEnvironmentVariables(connectionString);
    }

    /// <summary>
    /// For options built elsewhere, such as by dependency injection or tests; the connection string
    /// is set to empty because the options are expected to carry the provider.
    /// </summary>
    public HyperContext(DbContextOptions dbContextOptions)
        : base(dbContextOptions)
    {
        _connectionString = string.Empty;
    }

    /// <summary>
    /// Like the options constructor, but also stores a model customization; _connectionString is
    /// not assigned here and stays null, so OnConfiguring would fall back to the constant if the
    /// options are unconfigured.
    /// </summary>
    public HyperContext(DbContextOptions dbContextOptions, Action<HyperContext, ModelBuilder>? customizeModel) :
        base(dbContextOptions)
    {
        _customizeModel = customizeModel;
    }

    /// <summary>
    /// Runs when the context is first used, after any options passed to the base constructor have
    /// been applied.
    /// </summary>
    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        // Options from the caller take priority: if a provider is already set, neither the logging
        // switch nor the SQL Server connection below is applied.
        if (optionsBuilder.IsConfigured) return;
        // Sensitive data logging includes parameter values in log output and exception messages,
        // and applies only when the context configures itself.
        optionsBuilder.EnableSensitiveDataLogging();
        // The ?? only replaces a null string, which happens with the constructor that takes a
        // customization callback.
        optionsBuilder.UseSqlServer(_connectionString ?? HardcodedConnectionString);
    }

    /// <summary>
    /// Called once per model build; EF Core caches the resulting model, so these methods do not run
    /// for every context instance.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Each group is independent; the order matters only where a later group refers to an
        // entity type, and the builder can add a type on first reference.
        HandleAnidbModelCreating(modelBuilder);
        HandleAniListModelCreating(modelBuilder);
        HandleMalModelCreating(modelBuilder);
        HandleUserModelCreating(modelBuilder);
        HandleImageStorageModelCreating(modelBuilder);
        HandleMappingModelCreation(modelBuilder);

        // Runs after every default mapping, so anything it configures replaces the settings made
        // above for the same entity or property.
        _customizeModel?.Invoke(this, modelBuilder);
    }

    /// <summary>
    /// Join entity between AniDB anime and characters, exposed as its own entity so each pair can
    /// be queried through both navigation collections.
    /// </summary>
    private static void AnidbAnimeToCharacterJoinCreating(ModelBuilder modelBuilder)
    {
        var animeToCharacterModel = modelBuilder.Entity<AnidbAnimeToCharacterJoin>();
        // The composite key allows a given anime and character pair only once; for example a
        // second row with AnimeId 5 and CharacterId 12 conflicts with the first.
        animeToCharacterModel.HasKey(x => new { x.AnimeId, x.CharacterId });
        animeToCharacterModel.HasOne(x => x.AnidbCharacter)
            .WithMany(x => x.AnidbAnimeJoins)
            .HasForeignKey(x => x.CharacterId);
        animeToCharacterModel.HasOne(x => x.AnidbAnime)
            .WithMany(x => x.CharacterJoins)
            .HasForeignKey(x => x.AnimeId);
    }
    
    /// <summary>
    /// Join entity between AniDB anime and seiyuu, keyed on the pair of ids.
    /// </summary>
    private static void AnidbAnimeToSeiyuuJoinCreating(ModelBuilder modelBuilder)
    {
        var characterToSeiyuuModel = modelBuilder.Entity<AnidbAnimeToSeiyuuJoin>();
        // Key order puts the anime id first, so lookups by anime id alone can use the key's
        // leading column.
        characterToSeiyuuModel.HasKey(x => new { x.AnidbAnimeId, x.AnidbSeiyuuId });
        characterToSeiyuuModel.HasOne(x => x.AnidbSeiyuu)
            .WithMany(x => x.AnidbAnimeJoins)
            .HasForeignKey(x => x.AnidbSeiyuuId);
        characterToSeiyuuModel.HasOne(x => x.AnidbAnime)
            .WithMany(x => x.SeiyuuJoins)
            .HasForeignKey(x => x.AnidbAnimeId);
    }

    /// <summary>
    /// AniDB characters keep the id they are given; the database never generates one.
    /// </summary>
    private static void AnidbCharacterStorageModelCreating(ModelBuilder modelBuilder)
    {
        var characterModel = modelBuilder.Entity<AnidbCharacterStorageModel>();
        characterModel.HasKey(x => x.Id);
        // ValueGeneratedNever makes the caller supply the id on insert, so rows keep the
        // identifiers assigned by the source instead of identity values.
        characterModel.Property(x => x.Id).ValueGeneratedNever();
    }
    
    /// <summary>
    /// Join entity between AniDB characters and seiyuu, with the composite key preventing duplicate
    /// pairs.
    /// </summary>
    private static void AnidbCharacterToSeiyuuJoinCreating(ModelBuilder modelBuilder)
    {
        var characterToSeiyuuModel = modelBuilder.Entity<AnidbCharacterToSeiyuuJoin>();
        characterToSeiyuuModel.HasKey(x => new { x.AnidbCharacterId, x.AnidbSeiyuuId });
        characterToSeiyuuModel.HasOne(x => x.AnidbCharacter)
            .WithMany(x => x.SeiyuuJoins)
            .HasForeignKey(x => x.AnidbCharacterId);
        characterToSeiyuuModel.HasOne(x => x.AnidbSeiyuu)
            .WithMany(x => x.CharacterJoins)
            .HasForeignKey(x => x.AnidbSeiyuuId);
    }

    /// <summary>
    /// Episodes store externally assigned ids and are physically grouped by their anime.
    /// </summary>
    private static void AnidbEpisodeStorageModelCreating(ModelBuilder modelBuilder)
    {
        var episodeModel = modelBuilder.Entity<AnidbEpisodeStorageModel>();
        // The primary key is made nonclustered so that the clustered index can go on the anime id
        // below; SQL Server allows only one clustered index per table.
        episodeModel.HasKey(x => x.Id).IsClustered(false);
        episodeModel.Property(x => x.Id).ValueGeneratedNever();
        // Clustering on AnidbAnimeId stores all episodes of one anime next to each other, which
        // suits loading an anime's episode list.
        episodeModel.HasIndex(x => x.AnidbAnimeId).IsClustered();
        episodeModel.HasIndex(x => x.EpisodeNumber);
        // Required-or-optional status of this relationship follows the type of AnidbAnimeId on the
        // episode model.
        episodeModel.HasOne(x => x.AnidbAnime).WithMany(x => x.Episodes).HasForeignKey(x => x.AnidbAnimeId);
    }

    private static void AnidbSeiyuuStorageModelCreating(ModelBuilder modelBuilder)
    {
        var seiyuuModel = modelBuilder.Entity<AnidbSeiyuuStorageModel>();
        seiyuuModel.HasKey(x => x.Id);
        seiyuuModel.Property(x => x.Id).ValueGeneratedNever();
    }

    /// <summary>
    /// Anime rows are keyed by the supplied id and linked to MyAnimeList anime in both directions.
    /// </summary>
    private static void AnidbStorageModelCreating(ModelBuilder modelBuilder)
    {
        var animeModel = modelBuilder.Entity<AnidbAnimeStorageModel>();
        animeModel.HasKey(x => x.Id);
        animeModel.Property(x => x.Id).ValueGeneratedNever();
        // A many-to-many with no join entity named, so EF Core creates a shared join table holding
        // pairs of AniDB and MyAnimeList anime keys.
        animeModel.HasMany(x => x.MalAnime)
            .WithMany(x => x.AnidbAnime);
    }

    /// <summary>
    /// Titles get a database-generated key, since ValueGeneratedNever is not applied here, and are
    /// clustered by anime like episodes.
    /// </summary>
    private static void AnidbTitleStorageModelCreating(ModelBuilder modelBuilder)
    {
        var animeTitleModel = modelBuilder.Entity<AnidbTitleStorageModel>();
        // Nonclustered key leaves the clustered index free for the anime id, keeping an anime's
        // titles together.
        animeTitleModel.HasKey(x => x.Id).IsClustered(false);
        animeTitleModel.HasIndex(x => x.AnidbAnimeId).IsClustered();
        // Index on Title supports searching or matching by title text.
        animeTitleModel.HasIndex(x => x.Title);
        animeTitleModel.HasOne(x => x.AnidbAnime).WithMany(x => x.AnidbTitles).HasForeignKey(x => x.AnidbAnimeId);
    }

    /// <summary>
    /// Configures the AniDB tables, including the user favorite links that point at AniDB
    /// characters and seiyuu.
    /// </summary>
    private static void HandleAnidbModelCreating(ModelBuilder modelBuilder)
    {
        AnidbStorageModelCreating(modelBuilder);
        AnidbTitleStorageModelCreating(modelBuilder);
        AnidbEpisodeStorageModelCreating(modelBuilder);
        AnidbCharacterStorageModelCreating(modelBuilder);
        AnidbAnimeToCharacterJoinCreating(modelBuilder);
        // Set up after characters so the one-to-one link below attaches to an entity already
        // configured with its key.
        UserAnidbCharacterFavoriteStorageModelCreating(modelBuilder);
        AnidbSeiyuuStorageModelCreating(modelBuilder);
        AnidbAnimeToSeiyuuJoinCreating(modelBuilder);
        UserAnidbSeiyuuFavoriteStorageModelCreating(modelBuilder);
        AnidbCharacterToSeiyuuJoinCreating(modelBuilder);
    }

    /// <summary>
    /// One favorite row per AniDB character: the relationship is one-to-one through ProviderId.
    /// </summary>
    private static void UserAnidbCharacterFavoriteStorageModelCreating(ModelBuilder modelBuilder)
    {
        var favModel = modelBuilder.Entity<UserAnidbCharacterFavoriteStorageModel>();
        favModel.HasKey(x => x.Id);
        // The generic HasForeignKey names the favorite as the dependent side of the one-to-one, so
        // ProviderId holds the character's id.
        favModel.HasOne(x => x.AnidbCharacter)
            .WithOne(x => x.Favorite)
            .HasForeignKey<UserAnidbCharacterFavoriteStorageModel>(x => x.ProviderId);
    }

    private static void UserAnidbSeiyuuFavoriteStorageModelCreating(ModelBuilder modelBuilder)
    {
        var favModel = modelBuilder.Entity<UserAnidbSeiyuuFavoriteStorageModel>();
        favModel.HasKey(x => x.Id);
        favModel.HasOne(x => x.AnidbSeiyuu)
            .WithOne(x => x.Favorite)
            .HasForeignKey<UserAnidbSeiyuuFavoriteStorageModel>(x => x.ProviderId);
    }

    /// <summary>
    /// Each property returns Set&lt;T&gt;() for this context, so repeated reads give the same set
    /// for the same entity type.
    /// </summary>
    public DbSet<AnidbAnimeStorageModel> AnidbAnimeStorage => Set<AnidbAnimeStorageModel>();
    public DbSet<AnidbAnimeToCharacterJoin> AnidbAnimeToCharacterJoin => Set<AnidbAnimeToCharacterJoin>();
    public DbSet<AnidbAnimeToSeiyuuJoin> AnidbAnimeToSeiyuuJoin => Set<AnidbAnimeToSeiyuuJoin>();
    public DbSet<AnidbCharacterStorageModel> AnidbCharacterStorage => Set<AnidbCharacterStorageModel>();
    public DbSet<AnidbCharacterToSeiyuuJoin> AnidbCharacterToSeiyuuJoin => Set<AnidbCharacterToSeiyuuJoin>();
    public DbSet<AnidbEpisodeStorageModel> AnidbEpisodeStorage => Set<AnidbEpisodeStorageModel>();
    public DbSet<AnidbSeiyuuStorageModel> AnidbSeiyuuStorage => Set<AnidbSeiyuuStorageModel>();
    public DbSet<AnidbTitleStorageModel> AnidbTitleStorage => Set<AnidbTitleStorageModel>();
    public DbSet<UserAnidbCharacterFavoriteStorageModel> UserAnidbCharacterFavoritesStorage => Set<UserAnidbCharacterFavoriteStorageModel>();
    public DbSet<UserAnidbSeiyuuFavoriteStorageModel> UserAnidbSeiyuuFavoriteStorage => Set<UserAnidbSeiyuuFavoriteStorageModel>();

    /// <summary>
    /// AniList anime keep their supplied ids and may point at one MyAnimeList anime through MalId.
    /// </summary>
    private static void AniListAnimeStorageModelCreating(ModelBuilder modelBuilder)
    {
        var animeModel = modelBuilder.Entity<AniListAnimeStorageModel>();
        animeModel.HasKey(x => x.Id);
        animeModel.Property(x => x.Id).ValueGeneratedNever();
        // Many AniList entries can refer to the same MyAnimeList anime; MalId carries the link.
        animeModel.HasOne(x => x.MalAnime)
            .WithMany(x => x.AniListAnime)
            .HasForeignKey(x => x.MalId);
    }
    
    /// <summary>
    /// Join entity between AniList anime and characters, mirroring the AniDB version with its own
    /// tables.
    /// </summary>
    private static void AniListAnimeToCharacterJoinCreating(ModelBuilder modelBuilder)
    {
        var animeToCharacterModel = modelBuilder.Entity<AniListAnimeToCharacterJoin>();
        animeToCharacterModel.HasKey(x => new { x.AnimeId, x.CharacterId });
        animeToCharacterModel.HasOne(x => x.AniListCharacter)
            .WithMany(x => x.AniListAnimeJoins)
            .HasForeignKey(x => x.CharacterId);
        animeToCharacterModel.HasOne(x => x.AniListAnime)
            .WithMany(x => x.CharacterJoins)
            .HasForeignKey(x => x.AnimeId);
    }
    
    /// <summary>
    /// Join entity between AniList anime and seiyuu, keyed on the pair of ids.
    /// </summary>
    private static void AniListAnimeToSeiyuuJoinCreating(ModelBuilder modelBuilder)
    {
        var characterToSeiyuuModel = modelBuilder.Entity<AniListAnimeToSeiyuuJoin>();
        characterToSeiyuuModel.HasKey(x => new { x.AniListAnimeId, x.AniListSeiyuuId });
        characterToSeiyuuModel.HasOne(x => x.AniListSeiyuu)
            .WithMany(x => x.AniListAnimeJoins)
            .HasForeignKey(x => x.AniListSeiyuuId);
        characterToSeiyuuModel.HasOne(x => x.AniListAnime)
            .WithMany(x => x.SeiyuuJoins)
            .HasForeignKey(x => x.AniListAnimeId);
    }

    private static void AniListCharacterStorageModelCreating(ModelBuilder modelBuilder)
    {
        var characterModel = modelBuilder.Entity<AniListCharacterStorageModel>();
        characterModel.HasKey(x => x.Id);
        characterModel.Property(x => x.Id).ValueGeneratedNever();
    }
    
    /// <summary>
    /// Join entity between AniList characters and seiyuu; the composite key stops the same pair
    /// being stored twice.
    /// </summary>
    private static void AniListCharacterToSeiyuuJoinCreating(ModelBuilder modelBuilder)
    {
        var characterToSeiyuuModel = modelBuilder.Entity<AniListCharacterToSeiyuuJoin>();
        characterToSeiyuuModel.HasKey(x => new { x.AniListCharacterId, x.AniListSeiyuuId });
        characterToSeiyuuModel.HasOne(x => x.AniListCharacter)
            .WithMany(x => x.SeiyuuJoins)
            .HasForeignKey(x => x.AniListCharacterId);
        characterToSeiyuuModel.HasOne(x => x.AniListSeiyuu)
            .WithMany(x => x.CharacterJoins)
            .HasForeignKey(x => x.AniListSeiyuuId);
    }
    
    private static void AniListSeiyuuStorageModelCreating(ModelBuilder modelBuilder)
    {
        var seiyuuModel = modelBuilder.Entity<AniListSeiyuuStorageModel>();
        seiyuuModel.HasKey(x => x.Id);
        seiyuuModel.Property(x => x.Id).ValueGeneratedNever();
    }

    /// <summary>
    /// Configures the AniList tables, the episode screening bridge and the AniList favorite links.
    /// </summary>
    private static void HandleAniListModelCreating(ModelBuilder modelBuilder)
    {
        AniListAnimeStorageModelCreating(modelBuilder);
        AniListCharacterStorageModelCreating(modelBuilder);
        AniListSeiyuuStorageModelCreating(modelBuilder);
        AniListAnimeToCharacterJoinCreating(modelBuilder);
        AniListAnimeToSeiyuuJoinCreating(modelBuilder);
        AniListCharacterToSeiyuuJoinCreating(modelBuilder);
        // Links AniList anime to screening date rows through a bridge entity rather than a direct
        // foreign key.
        HandleEpisodeToAnimeBridgeCreating(modelBuilder);
        UserAniListCharacterFavoriteStorageModelCreating(modelBuilder);
        UserAniListSeiyuuFavoriteStoreModelCreating(modelBuilder);
    }
    
    /// <summary>
    /// Bridge between an AniList anime and one episode screening date.
    /// </summary>
    private static void HandleEpisodeToAnimeBridgeCreating(ModelBuilder modelBuilder)
    {
        var episodeToAnimeBridgeModel = modelBuilder.Entity<EpisodeToAnimeBridge>();
        // Composite key on anime id and screening id; the one-to-one below also makes each
        // screening id belong to one bridge row.
        episodeToAnimeBridgeModel.HasKey(x => new { x.AniListAnimeId, x.EpisodeScreeningId });
        episodeToAnimeBridgeModel.HasOne(x => x.AniListAnimeStorageModel)
            .WithMany(x => x.EpisodeBridge)
            .HasForeignKey(x => x.AniListAnimeId);
        // The generic HasForeignKey makes the bridge the dependent side, so EpisodeScreeningId
        // refers to the screening date row.
        episodeToAnimeBridgeModel.HasOne(x => x.EpisodeScreeningDate)
            .WithOne(x => x.EpisodeToAnime)
            .HasForeignKey<EpisodeToAnimeBridge>(x => x.EpisodeScreeningId);
    }

    /// <summary>
    /// One favorite row per AniList character through ProviderId, matching the AniDB favorite
    /// mapping.
    /// </summary>
    private static void UserAniListCharacterFavoriteStorageModelCreating(ModelBuilder modelBuilder)
    {
        var favModel = modelBuilder.Entity<UserAniListCharacterFavoriteStorageModel>();
        favModel.HasKey(x => x.Id);
        favModel.HasOne(x => x.AniListCharacter)
            .WithOne(x => x.Favorite)
            .HasForeignKey<UserAniListCharacterFavoriteStorageModel>(x => x.ProviderId);
    }

    /// <summary>
    /// One favorite row per AniList seiyuu, configured the same way as the character favorites.
    /// </summary>
    private static void UserAniListSeiyuuFavoriteStoreModelCreating(ModelBuilder modelBuilder)
    {
        var favModel = modelBuilder.Entity<UserAniListSeiyuuFavoriteStorageModel>();
        favModel.HasKey(x => x.Id);
        favModel.HasOne(x => x.AniListSeiyuu)
            .WithOne(x => x.Favorite)
            .HasForeignKey<UserAniListSeiyuuFavoriteStorageModel>(x => x.ProviderId);
    }

    public DbSet<AniListAnimeStorageModel> AniListAnimeStorage => Set<AniListAnimeStorageModel>();
    public DbSet<AniListAnimeToCharacterJoin> AniListAnimeToCharacterJoin => Set<AniListAnimeToCharacterJoin>();
    public DbSet<AniListAnimeToSeiyuuJoin> AniListAnimeToSeiyuuJoin => Set<AniListAnimeToSeiyuuJoin>();
    public DbSet<AniListCharacterStorageModel> AniListCharacterStorage => Set<AniListCharacterStorageModel>();
    public DbSet<AniListCharacterToSeiyuuJoin> AniListCharacterToSeiyuuJoin => Set<AniListCharacterToSeiyuuJoin>();
    public DbSet<AniListSeiyuuStorageModel> AniListSeiyuuStorage => Set<AniListSeiyuuStorageModel>();
    /// <summary>
    /// No builder method here configures this entity directly; besides this set, it enters the
    /// model through the bridge's one-to-one relationship.
    /// </summary>
    public DbSet<EpisodeScreeningDateStorageModel> EpisodeScreeningDateStorage => Set<EpisodeScreeningDateStorageModel>();
    public DbSet<EpisodeToAnimeBridge> EpisodeToAnimeBridge => Set<EpisodeToAnimeBridge>();
    public DbSet<UserAniListCharacterFavoriteStorageModel> UserAniListCharacterFavoriteStorage => Set<UserAniListCharacterFavoriteStorageModel>();
    public DbSet<UserAniListSeiyuuFavoriteStorageModel> UserAniListSeiyuuFavoriteStorage => Set<UserAniListSeiyuuFavoriteStorageModel>();

    /// <summary>
    /// Images from every provider share one table, told apart by the indexed columns below.
    /// </summary>
    public DbSet<ImageStorageModel> ImageStorage => Set<ImageStorageModel>();

    /// <summary>
    /// Images keep the default clustered primary key; every other index is made explicitly
    /// nonclustered.
    /// </summary>
    private static void HandleImageStorageModelCreating(ModelBuilder modelBuilder)
    {
        var imageModel = modelBuilder.Entity<ImageStorageModel>();
        imageModel.HasKey(x => x.Id);
        // The indexes on EntryId, Provider, DataType and LastUpdate are separate, each serving
        // filters on one column.
        imageModel.HasIndex(x => x.EntryId).IsClustered(false);
        imageModel.HasIndex(x => x.Provider).IsClustered(false);
        imageModel.HasIndex(x => x.DataType).IsClustered(false);
        imageModel.HasIndex(x => x.LastUpdate).IsClustered(false);
    }

    /// <summary>
    /// The MyAnimeList group has a single entity; its links to AniDB and AniList anime are
    /// configured from those sides.
    /// </summary>
    private static void HandleMalModelCreating(ModelBuilder modelBuilder)
    {
        MalAnimeStorageModelCreating(modelBuilder);
    }

    /// <summary>
    /// MyAnimeList anime keep their supplied ids.
    /// </summary>
    private static void MalAnimeStorageModelCreating(ModelBuilder modelBuilder)
    {
        var animeModel = modelBuilder.Entity<MalAnimeStorageModel>();
        animeModel.HasKey(x => x.Id);
        animeModel.Property(x => x.Id).ValueGeneratedNever();
    }

    public DbSet<MalAnimeStorageModel> MalAnimeStorage => Set<MalAnimeStorageModel>();

    /// <summary>
    /// Mapping rows connect AniList and AniDB anime, with indexes for lookups from either side or
    /// by provider.
    /// </summary>
    private static void AnimeMappingStorageModelCreating(ModelBuilder modelBuilder)
    {
        var animeMappingModel = modelBuilder.Entity<AnimeMappingStorageModel>();
        animeMappingModel.HasKey(x => x.Id);

        // Separate indexes on AniListId, Provider and AniDbId let a lookup filter on any one of
        // these columns alone.
        animeMappingModel.HasIndex(x => x.AniListId);
        animeMappingModel.HasIndex(x => x.Provider);
        animeMappingModel.HasIndex(x => x.AniDbId);
        // AnidbEpisodeType is limited to 10 characters in the column definition, so longer values
        // are rejected by the database on save.
        animeMappingModel.Property(x => x.AnidbEpisodeType).HasMaxLength(10);

        // AniDbId and AniListId act as foreign keys into the AniDB and AniList anime tables, and
        // each anime can have many mappings.
        animeMappingModel.HasOne(x => x.AniDbAnime)
            .WithMany(x => x.Mappings)
            .HasForeignKey(x => x.AniDbId);

        animeMappingModel.HasOne(x => x.AniListAnime)
            .WithMany(x => x.Mappings)
            .HasForeignKey(x => x.AniListId);
    }

    private static void HandleMappingModelCreation(ModelBuilder modelBuilder)
    {
        AnimeMappingStorageModelCreating(modelBuilder);
    }

    public DbSet<AnimeMappingStorageModel> AnimeMappingStorage => Set<AnimeMappingStorageModel>();

    /// <summary>
    /// Blacklist entries only need a key; they have no configured relationships.
    /// </summary>
    private static void BlacklistStorageModelCreating(ModelBuilder modelBuilder)
    {
        var blacklistModel = modelBuilder.Entity<UserBlacklistStorageModel>();
        blacklistModel.HasKey(x => x.Id);
    }

    /// <summary>
    /// A user file belongs to a root folder and may be matched to a known file, with both links as
    /// foreign keys.
    /// </summary>
    private static void HandleUserFileStorageModelCreating(ModelBuilder modelBuilder)
    {
        var userFileModel = modelBuilder.Entity<UserFileStorageModel>();
        userFileModel.HasKey(x => x.Id);
        // RootId ties each file to its root, which lists its files through the Files collection.
        userFileModel.HasOne(x => x.Root)
            .WithMany(x => x.Files)
            .HasForeignKey(x => x.RootId);
        userFileModel.HasOne(x => x.KnownFile)
            .WithMany(x => x.UserFiles)
            .HasForeignKey(x => x.KnownFileId);
    }

    /// <summary>
    /// Configures the user tables: settings, drives, roots, files, queue, watch sessions, history
    /// and playback positions.
    /// </summary>
    private static void HandleUserModelCreating(ModelBuilder modelBuilder)
    {
        UserSettingStorageModelCreating(modelBuilder);
        UserDriveStorageModelCreating(modelBuilder);
        UserRootStorageModelCreating(modelBuilder);
        BlacklistStorageModelCreating(modelBuilder);
        UserKnownFileStorageModelCreating(modelBuilder);
        HandleUserFileStorageModelCreating(modelBuilder);
        UserAnidbFileNotFoundStorageModelCreating(modelBuilder);
        UserDataStorageModelCreating(modelBuilder);
        UserQueueStorageModelCreating(modelBuilder);
        UserFullHistoryStorageModelCreating(modelBuilder);
        UserWatchEntryStorageModelCreating(modelBuilder);
        UserWatchSessionStorageModelCreating(modelBuilder);
        UserWatchTargetStorageModelCreating(modelBuilder);
        UserWeeklyWatchHistoryStorageModelCreating(modelBuilder);
        UserLastKnownPositionStorageModelCreating(modelBuilder);
    }

    private static void UserAnidbFileNotFoundStorageModelCreating(ModelBuilder modelBuilder)
    {
        // Only the key is set; the remaining columns follow EF Core conventions.
        modelBuilder.Entity<UserAnidbFileNotFoundStorageModel>().HasKey(x => x.Id);
    }

    private static void UserDataStorageModelCreating(ModelBuilder modelBuilder)
    {
        // Per-provider user data, indexed by provider and by provider id for lookups.
        var userDataModel = modelBuilder.Entity<UserDataStorageModel>();
        userDataModel.HasKey(x => x.Id);
        // Each index covers a single column; the anonymous types do not combine ProviderId and
        // Provider into one composite index.
        userDataModel.HasIndex(x => new { x.ProviderId });
        userDataModel.HasIndex(x => new { x.Provider });
    }

    private static void UserDriveStorageModelCreating(ModelBuilder modelBuilder)
    {
        var userDriveModel = modelBuilder.Entity<UserDriveStorageModel>();
        userDriveModel.HasKey(x => x.Id);
    }

    private static void UserFullHistoryStorageModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<UserFullHistoryStorageModel>().HasKey(x => x.Id);
    }

    /// <summary>
    /// Known files are indexed by Ed2K hash and by size, and linked to an AniDB anime and episode.
    /// </summary>
    private static void UserKnownFileStorageModelCreating(ModelBuilder modelBuilder)
    {
        var userKnownFileModel = modelBuilder.Entity<UserKnownFileStorageModel>();
        userKnownFileModel.HasKey(x => x.Id);
        // The Ed2K and Size indexes are separate, supporting lookups by hash or by file size.
        userKnownFileModel.HasIndex(x => x.Ed2K);
        userKnownFileModel.HasIndex(x => x.Size);
        userKnownFileModel.HasOne(x => x.AnidbAnimeStorage)
            .WithMany(x => x.UserKnownFiles)
            .HasForeignKey(x => x.AnidbAnimeId);
        // NoAction means deleting an episode does not remove its known files; rows still referring
        // to it must be changed first or the delete fails, and it avoids a second cascade path
        // from anime through episode to known file, which SQL Server rejects.
        userKnownFileModel.HasOne(x => x.EpisodeStorage)
            .WithMany(x => x.UserKnownFiles)
            .HasForeignKey(x => x.AnidbEpisodeId)
            .OnDelete(DeleteBehavior.NoAction);
    }

    /// <summary>
    /// Stored playback positions point at an AniDB episode; an episode can have many of them.
    /// </summary>
    private static void UserLastKnownPositionStorageModelCreating(ModelBuilder modelBuilder)
    {
        var userLastKnownPositionModel = modelBuilder.Entity<UserLastKnownPositionStorageModel>();
        userLastKnownPositionModel.HasKey(x => x.Id);
        userLastKnownPositionModel.HasOne(x => x.AnidbEpisode)
            .WithMany(x => x.LastKnownPositions)
            .HasForeignKey(x => x.AnidbEpisodeId);
    }

    private static void UserQueueStorageModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<UserQueueStorageModel>().HasKey(x => x.Id);
    }

    private static void UserRootStorageModelCreating(ModelBuilder modelBuilder)
    {
        var userRootModel = modelBuilder.Entity<UserRootStorageModel>();
        userRootModel.HasKey(x => x.Id);
        userRootModel.HasOne(x => x.Drive)
            .WithMany(x => x.Roots)
            .HasForeignKey(x => x.DriveId);
    }

    /// <summary>
    /// Settings are stored as key rows, with the unique key column as the clustered index.
    /// </summary>
    private static void UserSettingStorageModelCreating(ModelBuilder modelBuilder)
    {
        var userSettingModel = modelBuilder.Entity<UserSettingStorageModel>();
        // Nonclustered primary key so the Key index below can be the clustered one.
        userSettingModel.HasKey(x => x.Id).IsClustered(false);
        // IsUnique means a second row with an existing Key fails on save, so each setting name has
        // one row and is found through the clustered index.
        userSettingModel.HasIndex(x => x.Key).IsClustered().IsUnique();
    }

    /// <summary>
    /// A watch entry refers to an AniDB anime through AnidbId and belongs to one watch session.
    /// </summary>
    private static void UserWatchEntryStorageModelCreating(ModelBuilder modelBuilder)
    {
        var watchEntryModel = modelBuilder.Entity<UserWatchEntryStorageModel>();
        watchEntryModel.HasKey(x => x.Id);
        watchEntryModel.HasOne(x => x.AnidbAnime)
            .WithMany(x => x.WatchEntries)
            .HasForeignKey(x => x.AnidbId);
        watchEntryModel.HasOne(x => x.WatchSession)
            .WithMany(x => x.WatchEntries)
            .HasForeignKey(x => x.WatchSessionId);
    }

    /// <summary>
    /// Watch sessions belong to a user data row through UserDataId, and collect their entries in
    /// WatchEntries.
    /// </summary>
    private static void UserWatchSessionStorageModelCreating(ModelBuilder modelBuilder)
    {
        var watchSessionModel = modelBuilder.Entity<UserWatchSessionStorageModel>();
        watchSessionModel.HasKey(x => x.Id);
        watchSessionModel.HasOne(x => x.UserData)
            .WithMany(x => x.WatchSessions)
            .HasForeignKey(x => x.UserDataId);
    }

    private static void UserWatchTargetStorageModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<UserWatchTargetStorageModel>().HasKey(x => x.Id);
    }

    /// <summary>
    /// Weekly history rows are indexed by year and by week separately; a query filtering on both
    /// can use either index.
    /// </summary>
    private static void UserWeeklyWatchHistoryStorageModelCreating(ModelBuilder modelBuilder)
    {
        var userHistoryModel = modelBuilder.Entity<UserWeeklyWatchHistoryStorageModel>();
        userHistoryModel.HasKey(x => x.Id);
        userHistoryModel.HasIndex(x => x.Year);
        userHistoryModel.HasIndex(x => x.Week);
    }

    /// <summary>
    /// Exposes user data sets for queries; each property returns this context's set for its entity
    /// type.
    /// </summary>
    public DbSet<UserAnidbFileNotFoundStorageModel> UserAnidbFileNotFoundStorage =>
        Set<UserAnidbFileNotFoundStorageModel>();

    public DbSet<UserBlacklistStorageModel> UserBlacklistStorage => Set<UserBlacklistStorageModel>();

    public DbSet<UserDataStorageModel> UserDataStorage => Set<UserDataStorageModel>();

    public DbSet<UserDriveStorageModel> UserDriveStorage => Set<UserDriveStorageModel>();

    public DbSet<UserFileStorageModel> UserFileStorage => Set<UserFileStorageModel>();
    public DbSet<UserFullHistoryStorageModel> UserFullHistoryStorage => Set<UserFullHistoryStorageModel>();

    public DbSet<UserKnownFileStorageModel> UserKnownFileStorage => Set<UserKnownFileStorageModel>();

    public DbSet<UserLastKnownPositionStorageModel> UserLastKnownPositionStorage =>
        Set<UserLastKnownPositionStorageModel>();

    public DbSet<UserQueueStorageModel> UserQueueStorage => Set<UserQueueStorageModel>();

    public DbSet<UserRootStorageModel> UserRootStorage => Set<UserRootStorageModel>();

    public DbSet<UserSettingStorageModel> UserSettingStorage => Set<UserSettingStorageModel>();

    public DbSet<UserWatchEntryStorageModel> UserWatchEntryStorage => Set<UserWatchEntryStorageModel>();

    public DbSet<UserWatchSessionStorageModel> UserWatchSessionStorage => Set<UserWatchSessionStorageModel>();

    public DbSet<UserWatchTargetStorageModel> UserWatchTargetStorage => Set<UserWatchTargetStorageModel>();

    public DbSet<UserWeeklyWatchHistoryStorageModel> UserWeeklyWatchHistoryStorage =>
        Set<UserWeeklyWatchHistoryStorageModel>();
}
