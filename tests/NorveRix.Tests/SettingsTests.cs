/*
 * Checks that a start on a new folder writes a configuration file with default values, and that a
 * direct edit to that file is read on the next start in the same folder. It also calls the
 * PerformanceLevels extension methods directly, including one on an undefined level.
 */
using NorveRix.Settings.DataPaths;
using NorveRix.Settings.Enumerations;
using NorveRix.Settings.ExtensionMethods;
using NorveRix.Settings.Interfaces.JsonConfiguration;
using NorveRix.Settings.Logging;
using Xunit;

namespace NorveRix.Tests;

public class SettingsTests
{
    [Fact]
    public async Task ConfigurationIsWrittenWithDefaultsAndReadBackOnTheNextStart()
    {
        var folder = TestStart.NewFolder();
        var first = await TestStart.StartAsync(folder);
        var path = first.Resolve<IConfigPathBuilder>();

        // Starting is enough to create the configuration file. Nothing in the test writes it.
        Assert.True(File.Exists(path.ConfigFilePath));
        // The data path helper uses the configuration directory as its base path.
        Assert.Equal(path.ConfigDirectory, first.Resolve<DataPathHelper>().BasePath);
        Assert.Equal("Information", first.Resolve<LoggingOptions>().LogLevel);
        // A second, explicit load after start is expected to throw InvalidOperationException.
        await Assert.ThrowsAsync<InvalidOperationException>(() => first.Resolve<IConfigurationManager>().LoadConfigurationAsync());

        // The saved JSON is edited as text, with the quoted default level replaced by "Debug", so
        // that only the file can bring the change into the second start.
        var json = (await File.ReadAllTextAsync(path.ConfigFilePath)).Replace("\"Information\"", "\"Debug\"");
        await File.WriteAllTextAsync(path.ConfigFilePath, json);
        var second = await TestStart.StartAsync(folder);

        Assert.Equal("Debug", second.Resolve<LoggingOptions>().LogLevel);
    }

    [Fact]
    public void PerformanceLevelsScaleTheirLimits()
    {
        Assert.Equal(25000, PerformanceLevels.Extreme.GetBatchSizeForLevel());
        Assert.Equal(250, PerformanceLevels.Medium.GetMaximumSizeOfFocusHistory());
        // Extreme uses as many threads as the machine has processors.
        Assert.Equal(Environment.ProcessorCount, PerformanceLevels.Extreme.GetThreadCountsForLevel());
        // 99 is not a defined level, and it falls back to ten minutes of cache eviction.
        Assert.Equal(TimeSpan.FromMinutes(10), ((PerformanceLevels)99).GetTimespanForCacheEviction());
    }
}
