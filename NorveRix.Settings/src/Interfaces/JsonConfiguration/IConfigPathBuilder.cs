/*
 * Exposes the configuration directory and the configuration file path as read-only strings.
 */
namespace NorveRix.Settings.Interfaces.JsonConfiguration;

public interface IConfigPathBuilder
{
    string ConfigDirectory { get; }
    string ConfigFilePath { get; }
}
