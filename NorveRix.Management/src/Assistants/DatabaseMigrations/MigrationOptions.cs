/*
 * Persisted record of which data migrations, by Guid, have completed successfully.
 */
using System.Text.Json.Serialization;

namespace NorveRix.Management.Assistants.DatabaseMigrations;

public sealed class MigrationOptions
{
    public MigrationOptions()
    {
        ExecutedMigrations = [];
    }

    public List<Guid> ExecutedMigrations { get; set; }

    [JsonIgnore]
    public static string SettingName => "DatabaseMigration";
}
