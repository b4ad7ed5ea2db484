namespace NorveRix.Settings.Enumerations;

/// <summary>
///     Specifies the available image storage options for the application.
/// </summary>
public enum ImageStorageTypes
{
    /// <summary>
    ///     No image storage or caching is used. Images are loaded dynamically as needed, which may result in higher network
    ///     latency but minimal disk usage.
    /// </summary>
    Dynamic,

    /// <summary>
    ///     Images are cached directly within the underlying database as Blobs. This option helps reduce network latency and
    ///     ensures images are always available locally.
    /// </summary>
    DatabaseBound
}
