using NorveRix.Database.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace NorveRix.Database.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(HyperContext))]
    [Migration("20241129224546_FreshStart")]
    public partial class FreshStart : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each join table references storage tables it does not create, so AnidbAnimeStorage
            // and AnidbCharacterStorage must already exist when this runs or the foreign keys
            // fail.
            migrationBuilder.CreateTable(
                name: "AnidbAnimeToCharacterJoin",
                columns: table => new
                {
                    AnimeId = table.Column<int>(type: "int", nullable: false),
                    CharacterId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // Composite key on (AnimeId, CharacterId) lets a pair be linked only once, and
                    // inserting a duplicate pair fails. Lookups by CharacterId alone cannot seek
                    // on this key because it is not the leading column.
                    table.PrimaryKey("PK_AnidbAnimeToCharacterJoin", x => new { x.AnimeId, x.CharacterId });
                    // Cascade means deleting an anime row also deletes all its character links, so
                    // callers need not remove links first.
                    table.ForeignKey(
                        name: "FK_AnidbAnimeToCharacterJoin_AnidbAnimeStorage_AnimeId",
                        column: x => x.AnimeId,
                        principalTable: "AnidbAnimeStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AnidbAnimeToCharacterJoin_AnidbCharacterStorage_CharacterId",
                        column: x => x.CharacterId,
                        principalTable: "AnidbCharacterStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AnidbAnimeToSeiyuuJoin",
                columns: table => new
                {
                    AnidbAnimeId = table.Column<int>(type: "int", nullable: false),
                    AnidbSeiyuuId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // One link per anime and seiyuu pair; both columns are non-nullable, so a
                    // half-filled link cannot be stored.
                    table.PrimaryKey("PK_AnidbAnimeToSeiyuuJoin", x => new { x.AnidbAnimeId, x.AnidbSeiyuuId });
                    table.ForeignKey(
                        name: "FK_AnidbAnimeToSeiyuuJoin_AnidbAnimeStorage_AnidbAnimeId",
                        column: x => x.AnidbAnimeId,
                        principalTable: "AnidbAnimeStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AnidbAnimeToSeiyuuJoin_AnidbSeiyuuStorage_AnidbSeiyuuId",
                        column: x => x.AnidbSeiyuuId,
                        principalTable: "AnidbSeiyuuStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AnidbCharacterToSeiyuuJoin",
                columns: table => new
                {
                    AnidbCharacterId = table.Column<int>(type: "int", nullable: false),
                    AnidbSeiyuuId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // Character and seiyuu links are kept apart from anime links, so removing an
                    // anime leaves character-to-seiyuu rows in place unless the character or
                    // seiyuu is deleted too.
                    table.PrimaryKey("PK_AnidbCharacterToSeiyuuJoin", x => new { x.AnidbCharacterId, x.AnidbSeiyuuId });
                    table.ForeignKey(
                        name: "FK_AnidbCharacterToSeiyuuJoin_AnidbCharacterStorage_AnidbCharacterId",
                        column: x => x.AnidbCharacterId,
                        principalTable: "AnidbCharacterStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // A seiyuu delete cascades here and also into AnidbAnimeToSeiyuuJoin, so one
                    // delete clears both link tables. SQL Server rejects multiple cascade paths
                    // only when they reach the same table, and these reach two different tables.
                    table.ForeignKey(
                        name: "FK_AnidbCharacterToSeiyuuJoin_AnidbSeiyuuStorage_AnidbSeiyuuId",
                        column: x => x.AnidbSeiyuuId,
                        principalTable: "AnidbSeiyuuStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AniListCharacterToSeiyuuJoin",
                columns: table => new
                {
                    AniListCharacterId = table.Column<int>(type: "int", nullable: false),
                    AniListSeiyuuId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // AniList links use their own storage tables and never reference AniDB tables,
                    // so ids from the two sources cannot be mixed in one link.
                    table.PrimaryKey("PK_AniListCharacterToSeiyuuJoin", x => new { x.AniListCharacterId, x.AniListSeiyuuId });
                    table.ForeignKey(
                        name: "FK_AniListCharacterToSeiyuuJoin_AniListCharacterStorage_AniListCharacterId",
                        column: x => x.AniListCharacterId,
                        principalTable: "AniListCharacterStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AniListCharacterToSeiyuuJoin_AniListSeiyuuStorage_AniListSeiyuuId",
                        column: x => x.AniListSeiyuuId,
                        principalTable: "AniListSeiyuuStorage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
