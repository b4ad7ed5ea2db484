using System.Text.Json.Serialization;
using NorveRix.Models.Enumerations;

namespace NorveRix.Settings.Provider;

/// <summary>
/// Represents the configuration options for the preferred data provider used by the application.
/// </summary>
public sealed class ProviderOptions
{
    /// <summary>
    /// Gets or sets the data provider to be used for displaying data.
    /// </summary>
    public DataProviders DisplayProvider { get; set; }

    /// <summary>
    /// The name of the setting key used in serialization.
    /// Marked <see cref="JsonIgnoreAttribute"/> to exclude it from JSON serialization.
    /// </summary>
    [JsonIgnore]
    public static string SettingName => "ProviderSettings";
}
