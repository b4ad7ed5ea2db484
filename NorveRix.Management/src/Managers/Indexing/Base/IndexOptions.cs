using System;

namespace NorveRix.Management.Managers.Indexing.Base;

/// <summary>
/// Represents options, configuration settings and statistics for an index.
/// </summary>
public sealed class IndexOptions
{
    /// <summary>
    /// Initializes a new instance of the <see cref="IndexOptions"/> class with the specified setting name.
    /// </summary>
    /// <param name="settingName">The name of the configuration setting associated with this instance of <see cref="IndexOptions"/>.</param>
    public IndexOptions(string settingName)
        : this()
    {
        // The argument is stored as given, with no null or empty check, and cannot be changed
        // later because the property has no setter.
        SettingName = settingName;
    }

    /// <summary>
    /// The public constructor chains here first, so SettingName is set twice; the assignment in the
    /// public constructor wins because it runs after this body.
    /// </summary>
    private IndexOptions()
    {
        // Seeding every string property with an empty string keeps them non-null from construction
        // on, so readers need no null checks until a caller assigns null.
        SettingName = string.Empty;
        LastAddedEntry = string.Empty;
        // Only strings are seeded; the DateTime and TimeSpan statistics start at their defaults,
        // DateTime.MinValue and TimeSpan.Zero, and MaximumRetries starts at 0 unless set in an
        // object initializer.
        LastSearch = string.Empty;
    }

    /// <summary>
    /// Gets or sets the number of items added to the index since the last optimization.
    /// </summary>
    public long ItemsAddedSinceLastOptimization { get; set; }

    /// <summary>
    /// Gets or sets the string value of the last added db entry for the index.
    /// </summary>
    public string LastAddedEntry { get; set; }

    /// <summary>
    /// Gets or sets the timestamp representing the last time the index optimization process was performed.
    /// </summary>
    public DateTime LastIndexOptimization { get; set; }

    /// <summary>
    /// Gets or sets the date and time when the last item was added.
    /// </summary>
    public DateTime LastItemAddedDate { get; set; }

    /// <summary>
    /// Gets or sets the duration of the last optimization performed on the index.
    /// </summary>
    public TimeSpan LastOptimizationDuration { get; set; }

    /// <summary>
    /// Gets or sets the timestamp indicating the last rebuild operation for the index.
    /// </summary>
    public DateTime LastRebuild { get; set; }

    /// <summary>
    /// Gets or sets the duration of the last rebuild operation for the index.
    /// </summary>
    public TimeSpan LastRebuildDuration { get; set; }

    /// <summary>
    /// Gets or sets the last search query executed by the user or system.
    /// </summary>
    public string LastSearch { get; set; }

    /// <summary>
    /// Gets or sets the duration of the last search operation performed.
    /// </summary>
    public TimeSpan LastSearchDuration { get; set; }

    /// <summary>
    /// Gets or sets the number of results returned by the last search operation.
    /// </summary>
    public int LastSearchResults { get; set; }

    /// <summary>
    /// Gets the maximum number of retry attempts.
    /// </summary>
    public int MaximumRetries { get; init; }

    /// <summary>
    /// Gets or sets a value indicating whether reindexing is required for the index.
    /// </summary>
    public bool ReindexingRequired { get; set; }
    /// <summary>
    /// Gets the timeout duration used for retry operations in the context of index processing. 
    /// </summary>
    /// <remarks>This property should be set during initialization and is read-only thereafter.</remarks>
    public TimeSpan RetryTimeout { get; init; }

    /// <summary>
    /// Gets the name of the setting used to identify the option. 
    /// </summary>
    public string SettingName { get; }

    /// <summary>
    /// Gets or sets the current status of the index, indicating its operational state.
    /// </summary>
    public IndexStatus Status { get; set; }
}
