/*
 * Declares an asynchronous configuration load whose completion is signalled by the returned Task.
 */
namespace NorveRix.Settings.Interfaces.JsonConfiguration;

public interface IConfigurationManager
{
    Task LoadConfigurationAsync();
}
