/*
 * Adds eight many-to-many link tables between AniDB, AniList and MAL anime records, characters,
 * seiyuu and episode screening dates, and takes them down again along with a wider set of tables.
 * Up builds each link table the same way: two non-null int columns, a composite primary key over
 * the pair, and two cascading foreign keys to the Id column of existing principal tables. Down
 * drops every link table before any table their foreign keys point at. It also drops further
 * principal and user tables, ending with AnidbAnimeStorage.
 */
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace NorveRix.Database.Migrations
{
    /// <inheritdoc />
    public partial class FreshStart : Migration
    {
        /// <summary>
        /// An explicit parameterless constructor with no body. EF Core's migration tooling creates
        /// migrations without arguments, so any other constructor added here must leave this one in
        /// place.
        /// </summary>
        public FreshStart()
        {
        }

        /// <summary>
        /// Creates only the eight link tables; every principal table named below must already exist
        /// when this runs, or the foreign keys fail.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Links AniDB anime to AniDB characters. Both columns are non-null ints, so a link row
            // can never point at nothing on either side.
            migrationBuilder.CreateTable(
                name: "AnidbAnimeToCharacterJoin",
                columns: table => new
                {
                    AnimeId = table.Column<int>(type: "int", nullable: false),
                    CharacterId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key allows each anime–character pair only once. For example,
                    // inserting (AnimeId 5, CharacterId 9) a second time fails, but (5, 10) or (6,
                    // 9) are accepted.
                    table.PrimaryKey("PK_AnidbAnimeToCharacterJoin", x => new { x.AnimeId, x.CharacterId });
                    // Cascade on the anime side means deleting AnidbAnimeStorage row 5 removes
                    // every link row with AnimeId 5. Character 9's own row in
                    // AnidbCharacterStorage stays.
                    table.ForeignKey(
                        name: "FK_AnidbAnimeToCharacterJoin_AnidbAnimeStorage_AnimeId",
                        column: x => x.AnimeId,
                        principalTable: "AnidbAnimeStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // The second cascade works the other way round: deleting a character removes
                    // its links to every anime. The anime rows themselves are untouched.
                    table.ForeignKey(
                        name: "FK_AnidbAnimeToCharacterJoin_AnidbCharacterStorage_CharacterId",
                        column: x => x.CharacterId,
                        principalTable: "AnidbCharacterStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Links AniDB anime to AniDB seiyuu. The columns carry the AniDB prefix, unlike the
            // bare AnimeId/CharacterId names in the table above.
            migrationBuilder.CreateTable(
                name: "AnidbAnimeToSeiyuuJoin",
                columns: table => new
                {
                    AnidbAnimeId = table.Column<int>(type: "int", nullable: false),
                    AnidbSeiyuuId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The key is ordered anime id first. An anime can therefore list many seiyuu,
                    // but the same seiyuu is stored at most once per anime.
                    table.PrimaryKey("PK_AnidbAnimeToSeiyuuJoin", x => new { x.AnidbAnimeId, x.AnidbSeiyuuId });
                    // Deleting an AnidbAnimeStorage row clears its seiyuu links.
                    table.ForeignKey(
                        name: "FK_AnidbAnimeToSeiyuuJoin_AnidbAnimeStorage_AnidbAnimeId",
                        column: x => x.AnidbAnimeId,
                        principalTable: "AnidbAnimeStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting an AnidbSeiyuuStorage row clears its links to every anime.
                    table.ForeignKey(
                        name: "FK_AnidbAnimeToSeiyuuJoin_AnidbSeiyuuStorage_AnidbSeiyuuId",
                        column: x => x.AnidbSeiyuuId,
                        principalTable: "AnidbSeiyuuStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Links AniDB characters to their AniDB seiyuu. It references the same character and
            // seiyuu tables as the two tables above, so those principal tables must exist before
            // this runs.
            migrationBuilder.CreateTable(
                name: "AnidbCharacterToSeiyuuJoin",
                columns: table => new
                {
                    AnidbCharacterId = table.Column<int>(type: "int", nullable: false),
                    AnidbSeiyuuId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // One row per character–seiyuu pair. A character voiced by two seiyuu takes
                    // two rows, for example (12, 3) and (12, 4).
                    table.PrimaryKey("PK_AnidbCharacterToSeiyuuJoin", x => new { x.AnidbCharacterId, x.AnidbSeiyuuId });
                    // Cascades from the character side. Removing character 12 deletes both (12, 3)
                    // and (12, 4).
                    table.ForeignKey(
                        name: "FK_AnidbCharacterToSeiyuuJoin_AnidbCharacterStorage_AnidbCharacterId",
                        column: x => x.AnidbCharacterId,
                        principalTable: "AnidbCharacterStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Cascades from the seiyuu side. Removing seiyuu 3 deletes every row with
                    // AnidbSeiyuuId 3, whatever the character.
                    table.ForeignKey(
                        name: "FK_AnidbCharacterToSeiyuuJoin_AnidbSeiyuuStorage_AnidbSeiyuuId",
                        column: x => x.AnidbSeiyuuId,
                        principalTable: "AnidbSeiyuuStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // AniList counterpart of the AniDB character–seiyuu link. It references
            // AniListCharacterStorage and AniListSeiyuuStorage instead of the AniDB tables.
            migrationBuilder.CreateTable(
                name: "AniListCharacterToSeiyuuJoin",
                columns: table => new
                {
                    AniListCharacterId = table.Column<int>(type: "int", nullable: false),
                    AniListSeiyuuId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The pair is unique, ordered character id first.
                    table.PrimaryKey("PK_AniListCharacterToSeiyuuJoin", x => new { x.AniListCharacterId, x.AniListSeiyuuId });
                    // Deleting an AniList character removes all of its seiyuu links.
                    table.ForeignKey(
                        name: "FK_AniListCharacterToSeiyuuJoin_AniListCharacterStorage_AniListCharacterId",
                        column: x => x.AniListCharacterId,
                        principalTable: "AniListCharacterStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting an AniList seiyuu removes all of its character links.
                    table.ForeignKey(
                        name: "FK_AniListCharacterToSeiyuuJoin_AniListSeiyuuStorage_AniListSeiyuuId",
                        column: x => x.AniListSeiyuuId,
                        principalTable: "AniListSeiyuuStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Maps AniDB anime to MAL anime as a plain many-to-many pair. One AniDB entry may link
            // to several MAL entries and the other way round.
            migrationBuilder.CreateTable(
                name: "AnidbAnimeStorageModelMalAnimeStorageModel",
                columns: table => new
                {
                    MalAnimeId = table.Column<int>(type: "int", nullable: false),
                    AnidbAnimeId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The key lists AnidbAnimeId first even though MalAnimeId is the first column
                    // declared. The key's index is therefore ordered by the AniDB id, not by
                    // column declaration order.
                    table.PrimaryKey("PK_AnidbAnimeStorageModelMalAnimeStorageModel", x => new { x.AnidbAnimeId, x.MalAnimeId });
                    // Deleting an AniDB anime removes its MAL links only. The MalAnimeStorage rows
                    // are kept.
                    table.ForeignKey(
                        name: "FK_AnidbAnimeStorageModelMalAnimeStorageModel_AnidbAnimeStorage_AnidbAnimeId",
                        column: x => x.AnidbAnimeId,
                        principalTable: "AnidbAnimeStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // This requires MalAnimeStorage to exist. Deleting a MAL anime cascades to its
                    // links in the same way.
                    table.ForeignKey(
                        name: "FK_AnidbAnimeStorageModelMalAnimeStorageModel_MalAnimeStorage_MalAnimeId",
                        column: x => x.MalAnimeId,
                        principalTable: "MalAnimeStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // AniList anime-to-character link. It has the same column names and shape as
            // AnidbAnimeToCharacterJoin, but points at the AniList tables.
            migrationBuilder.CreateTable(
                name: "AniListAnimeToCharacterJoin",
                columns: table => new
                {
                    AnimeId = table.Column<int>(type: "int", nullable: false),
                    CharacterId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // Each anime–character pair is stored once.
                    table.PrimaryKey("PK_AniListAnimeToCharacterJoin", x => new { x.AnimeId, x.CharacterId });
                    // Deleting an AniListAnimeStorage row removes its character links.
                    table.ForeignKey(
                        name: "FK_AniListAnimeToCharacterJoin_AniListAnimeStorage_AnimeId",
                        column: x => x.AnimeId,
                        principalTable: "AniListAnimeStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting an AniListCharacterStorage row removes its anime links.
                    table.ForeignKey(
                        name: "FK_AniListAnimeToCharacterJoin_AniListCharacterStorage_CharacterId",
                        column: x => x.CharacterId,
                        principalTable: "AniListCharacterStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // AniList anime-to-seiyuu link, mirroring AnidbAnimeToSeiyuuJoin for AniList ids.
            migrationBuilder.CreateTable(
                name: "AniListAnimeToSeiyuuJoin",
                columns: table => new
                {
                    AniListAnimeId = table.Column<int>(type: "int", nullable: false),
                    AniListSeiyuuId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // Each anime–seiyuu pair is stored once, ordered anime id first.
                    table.PrimaryKey("PK_AniListAnimeToSeiyuuJoin", x => new { x.AniListAnimeId, x.AniListSeiyuuId });
                    // Deleting an AniList anime clears its seiyuu links.
                    table.ForeignKey(
                        name: "FK_AniListAnimeToSeiyuuJoin_AniListAnimeStorage_AniListAnimeId",
                        column: x => x.AniListAnimeId,
                        principalTable: "AniListAnimeStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting an AniList seiyuu clears its anime links.
                    table.ForeignKey(
                        name: "FK_AniListAnimeToSeiyuuJoin_AniListSeiyuuStorage_AniListSeiyuuId",
                        column: x => x.AniListSeiyuuId,
                        principalTable: "AniListSeiyuuStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Bridges AniList anime to screening-date records. The EpisodeScreeningId column holds
            // an EpisodeScreeningDateStorage Id.
            migrationBuilder.CreateTable(
                name: "EpisodeToAnimeBridge",
                columns: table => new
                {
                    AniListAnimeId = table.Column<int>(type: "int", nullable: false),
                    EpisodeScreeningId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // One row per anime–screening pair. The same screening record may be shared by
                    // several anime, and one anime may have many screenings.
                    table.PrimaryKey("PK_EpisodeToAnimeBridge", x => new { x.AniListAnimeId, x.EpisodeScreeningId });
                    // Removing an AniList anime drops its bridge rows but keeps the screening-date
                    // rows.
                    table.ForeignKey(
                        name: "FK_EpisodeToAnimeBridge_AniListAnimeStorage_AniListAnimeId",
                        column: x => x.AniListAnimeId,
                        principalTable: "AniListAnimeStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Removing a screening-date row drops every bridge row that points at it.
                    table.ForeignKey(
                        name: "FK_EpisodeToAnimeBridge_EpisodeScreeningDateStorage_EpisodeScreeningId",
                        column: x => x.EpisodeScreeningId,
                        principalTable: "EpisodeScreeningDateStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down starts with the link tables. Their foreign keys reference the principal tables
            // dropped further down, so dropping a principal first would be refused while a
            // referencing table still exists.
            migrationBuilder.DropTable(
                name: "AnidbAnimeStorageModelMalAnimeStorageModel");

            migrationBuilder.DropTable(
                name: "AnidbAnimeToCharacterJoin");

            migrationBuilder.DropTable(
                name: "AnidbAnimeToSeiyuuJoin");

            migrationBuilder.DropTable(
                name: "AnidbCharacterToSeiyuuJoin");

            // Down also drops tables that Up in this class does not create. Rolling back therefore
            // leaves none of the tables listed here.
            migrationBuilder.DropTable(
                name: "AnidbTitleStorage");

            migrationBuilder.DropTable(
                name: "AniListAnimeToCharacterJoin");

            migrationBuilder.DropTable(
                name: "AniListAnimeToSeiyuuJoin");

            migrationBuilder.DropTable(
                name: "AniListCharacterToSeiyuuJoin");

            migrationBuilder.DropTable(
                name: "AnimeMappingStorage");

            // This is the last of the eight link tables. After this point, no table created by Up
            // still holds a foreign key to the principal tables that follow.
            migrationBuilder.DropTable(
                name: "EpisodeToAnimeBridge");

            migrationBuilder.DropTable(
                name: "ImageStorage");

            migrationBuilder.DropTable(
                name: "UserAnidbCharacterFavoritesStorage");

            migrationBuilder.DropTable(
                name: "UserAnidbFileNotFoundStorage");

            migrationBuilder.DropTable(
                name: "UserAnidbSeiyuuFavoriteStorage");

            migrationBuilder.DropTable(
                name: "UserAniListCharacterFavoriteStorage");

            migrationBuilder.DropTable(
                name: "UserAniListSeiyuuFavoriteStorage");

            migrationBuilder.DropTable(
                name: "UserBlacklistStorage");

            migrationBuilder.DropTable(
                name: "UserFileStorage");

            migrationBuilder.DropTable(
                name: "UserFullHistoryStorage");

            migrationBuilder.DropTable(
                name: "UserLastKnownPositionStorage");

            migrationBuilder.DropTable(
                name: "UserQueueStorage");

            migrationBuilder.DropTable(
                name: "UserSettingStorage");

            migrationBuilder.DropTable(
                name: "UserWatchEntryStorage");

            migrationBuilder.DropTable(
                name: "UserWatchTargetStorage");

            migrationBuilder.DropTable(
                name: "UserWeeklyWatchHistoryStorage");

            // From here on, the principal tables that Up's foreign keys referenced are dropped:
            // AniList anime, screening dates, characters and seiyuu.
            migrationBuilder.DropTable(
                name: "AniListAnimeStorage");

            migrationBuilder.DropTable(
                name: "EpisodeScreeningDateStorage");

            migrationBuilder.DropTable(
                name: "AnidbCharacterStorage");

            migrationBuilder.DropTable(
                name: "AnidbSeiyuuStorage");

            migrationBuilder.DropTable(
                name: "AniListCharacterStorage");

            migrationBuilder.DropTable(
                name: "AniListSeiyuuStorage");

            migrationBuilder.DropTable(
                name: "UserKnownFileStorage");

            migrationBuilder.DropTable(
                name: "UserRootStorage");

            migrationBuilder.DropTable(
                name: "UserWatchSessionStorage");

            // MalAnimeStorage goes only after AnidbAnimeStorageModelMalAnimeStorageModel, the link
            // table that referenced it, is gone.
            migrationBuilder.DropTable(
                name: "MalAnimeStorage");

            migrationBuilder.DropTable(
                name: "AnidbEpisodeStorage");

            migrationBuilder.DropTable(
                name: "UserDriveStorage");

            migrationBuilder.DropTable(
                name: "UserDataStorage");

            // AnidbAnimeStorage is dropped last. Three link tables referenced it, and all three
            // were removed at the top of Down.
            migrationBuilder.DropTable(
                name: "AnidbAnimeStorage");
        }
    }
}
