using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace NorveRix.Database.Migrations
{
    /// <inheritdoc />
    public partial class FreshStart : Migration
    {
        /// <summary>
        /// Creates only the four link tables; every principal table named below must already exist
        /// when this runs, or the foreign keys fail.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The columns are declared MAL first, but the key below orders them AniDB first;
            // column order here does not set key order.
            migrationBuilder.CreateTable(
                name: "AnidbAnimeStorageModelMalAnimeStorageModel",
                columns: table => new
                {
                    MalAnimeId = table.Column<int>(type: "INTEGER", nullable: false),
                    AnidbAnimeId = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Key order is AnidbAnimeId then MalAnimeId, so lookups by AniDB id use the
                    // key's leading column; the same pair can be linked only once.
                    table.PrimaryKey("PK_AnidbAnimeStorageModelMalAnimeStorageModel", x => new { x.AnidbAnimeId, x.MalAnimeId });
                    // Cascade on both sides: deleting an AniDB or a MAL record removes its links
                    // but never the record on the other side.
                    table.ForeignKey(
                        name: "FK_AnidbAnimeStorageModelMalAnimeStorageModel_AnidbAnimeStorage_AnidbAnimeId",
                        column: x => x.AnidbAnimeId,
                        principalTable: "AnidbAnimeStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AnidbAnimeStorageModelMalAnimeStorageModel_MalAnimeStorage_MalAnimeId",
                        column: x => x.MalAnimeId,
                        principalTable: "MalAnimeStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // All key columns are non-nullable integers, so a link row cannot exist with only one
            // side set.
            migrationBuilder.CreateTable(
                name: "AniListAnimeToCharacterJoin",
                columns: table => new
                {
                    AnimeId = table.Column<int>(type: "INTEGER", nullable: false),
                    CharacterId = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key makes each anime-character pair unique, so inserting a
                    // duplicate link fails instead of adding a second row.
                    table.PrimaryKey("PK_AniListAnimeToCharacterJoin", x => new { x.AnimeId, x.CharacterId });
                    table.ForeignKey(
                        name: "FK_AniListAnimeToCharacterJoin_AniListAnimeStorage_AnimeId",
                        column: x => x.AnimeId,
                        principalTable: "AniListAnimeStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AniListAnimeToCharacterJoin_AniListCharacterStorage_CharacterId",
                        column: x => x.CharacterId,
                        principalTable: "AniListCharacterStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AniListAnimeToSeiyuuJoin",
                columns: table => new
                {
                    AniListAnimeId = table.Column<int>(type: "INTEGER", nullable: false),
                    AniListSeiyuuId = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Same rule as the character join: one row per anime and voice actor pair,
                    // with AniListAnimeId as the leading key column.
                    table.PrimaryKey("PK_AniListAnimeToSeiyuuJoin", x => new { x.AniListAnimeId, x.AniListSeiyuuId });
                    table.ForeignKey(
                        name: "FK_AniListAnimeToSeiyuuJoin_AniListAnimeStorage_AniListAnimeId",
                        column: x => x.AniListAnimeId,
                        principalTable: "AniListAnimeStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AniListAnimeToSeiyuuJoin_AniListSeiyuuStorage_AniListSeiyuuId",
                        column: x => x.AniListSeiyuuId,
                        principalTable: "AniListSeiyuuStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "EpisodeToAnimeBridge",
                columns: table => new
                {
                    AniListAnimeId = table.Column<int>(type: "INTEGER", nullable: false),
                    EpisodeScreeningId = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // An anime can link to many screening dates and a date to many anime, but each
                    // pair only once.
                    table.PrimaryKey("PK_EpisodeToAnimeBridge", x => new { x.AniListAnimeId, x.EpisodeScreeningId });
                    table.ForeignKey(
                        name: "FK_EpisodeToAnimeBridge_AniListAnimeStorage_AniListAnimeId",
                        column: x => x.AniListAnimeId,
                        principalTable: "AniListAnimeStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Removing a screening date drops its link rows without touching the anime
                    // record.
                    table.ForeignKey(
                        name: "FK_EpisodeToAnimeBridge_EpisodeScreeningDateStorage_EpisodeScreeningId",
                        column: x => x.EpisodeScreeningId,
                        principalTable: "EpisodeScreeningDateStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
