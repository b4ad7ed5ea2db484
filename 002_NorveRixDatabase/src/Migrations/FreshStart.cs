using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace NorveRix.Database.Migrations
{
    /// <inheritdoc />
    public partial class FreshStart : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down drops tables in reverse dependency order: join, link and leaf tables first, the
            // tables they reference last. SQL Server refuses to drop a table that a foreign key
            // still points at, so a table moved above one that references it makes this rollback
            // fail.
            migrationBuilder.DropTable(
                name: "AnidbAnimeStorageModelMalAnimeStorageModel");

            migrationBuilder.DropTable(
                name: "AnidbAnimeToCharacterJoin");

            migrationBuilder.DropTable(
                name: "AnidbAnimeToSeiyuuJoin");

            migrationBuilder.DropTable(
                name: "AnidbCharacterToSeiyuuJoin");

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

            // From here on come the tables the ones above referenced. AniListAnimeStorage goes
            // only after the AniList join tables and the user favourite tables are gone.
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

            // UserKnownFileStorage, UserRootStorage and UserWatchSessionStorage follow the user
            // file, history and position tables that depend on them.
            migrationBuilder.DropTable(
                name: "UserKnownFileStorage");

            migrationBuilder.DropTable(
                name: "UserRootStorage");

            migrationBuilder.DropTable(
                name: "UserWatchSessionStorage");

            migrationBuilder.DropTable(
                name: "MalAnimeStorage");

            migrationBuilder.DropTable(
                name: "AnidbEpisodeStorage");

            // UserDriveStorage sits after UserRootStorage, and UserDataStorage after every
            // per-user table, so nothing still references them when they drop.
            migrationBuilder.DropTable(
                name: "UserDriveStorage");

            migrationBuilder.DropTable(
                name: "UserDataStorage");

            // AnidbAnimeStorage drops last because most catalogue and mapping tables hang off it.
            // Any table added to Up that references another must be dropped here before its
            // target.
            migrationBuilder.DropTable(
                name: "AnidbAnimeStorage");
        }
    }
}
