/*
 * Builds the per-user configuration location by joining the local application data folder with two
 * fixed nested folders and a JSON file name; both paths are recomputed on every read.
 */
using NorveRix.Settings.Interfaces.JsonConfiguration;
using System;
using System.IO;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Settings.JsonConfiguration;

/// <summary>
/// Provides functionality for building and managing the configuration file path.
/// </summary>
[AutomaticContainerRegistration(typeof(IConfigPathBuilder), ServiceReuse.Singleton)]
public sealed class ConfigPathBuilder : IConfigPathBuilder
{
    private const string ConfigFile = "configuration.json";
    private const string IxteBexsFolder = "TorlaVan";
    private const string XeFolder = "NORVERIX";
    public string ConfigDirectory => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), IxteBexsFolder, XeFolder);
    /// <summary>
    /// Derived from ConfigDirectory, so changing either folder constant moves the file path too.
    /// </summary>
    public string ConfigFilePath => Path.Combine(ConfigDirectory, ConfigFile);
}
