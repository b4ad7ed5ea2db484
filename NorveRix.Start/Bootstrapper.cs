using System.Reflection;
using NorveRix.Controls;
using NorveRix.Database.Interfaces;
using NorveRix.Management.Assistants.DatabaseMigrations;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Repository.Interfaces;
using NorveRix.Settings.Interfaces.JsonConfiguration;
using NorveRix.Settings.Logging;
using Serilog;
using Serilog.Events;
using VaraniumSharp.DependencyInjection;
using VaraniumSharp.FileTransferManager.Interfaces;
using VaraniumSharp.Oidc.Interfaces;
using VaraniumSharp.WinUI;

namespace NorveRix.Start;

/// <summary>
///     The program's composition root: the desktop app calls <see cref="StartAsync" /> once at launch and
///     <see cref="Shutdown" /> once as it closes.
/// </summary>
public static class Bootstrapper
{
    /// <summary>
    ///     The assemblies whose registration attributes make up the container.
    /// </summary>
    private static readonly Assembly[] NorveRixAssemblies =
    [
        typeof(ContainerSetup).Assembly,
        typeof(DispatcherQueueHelper).Assembly,
        typeof(ITokenManager).Assembly,
        typeof(IFileTransferManager).Assembly,
        typeof(IHyperContextFactory).Assembly,
        typeof(IRepositoryManager).Assembly,
        typeof(IApiManager).Assembly,
        typeof(IConfigurationManager).Assembly,
        typeof(PropertyChangedNotificationInterceptor).Assembly,
        typeof(Bootstrapper).Assembly
    ];

    /// <summary>
    ///     Builds the container, loads the configuration (which sets the data path and the database options),
    ///     sets up logging from it, creates the database schema, resolves the classes that start with the program, then
    ///     hands the parts what they take from each other, loads what the start owns and starts the import queue.
    /// </summary>
    /// <param name="registerOverrides">Registrations that stand in place of the attribute-registered ones, such as a database stand-in</param>
    public static async Task<ContainerSetup> StartAsync(Action<ContainerSetup>? registerOverrides = null)
    {
        var container = new ContainerSetup();
        container.RetrieveClassesRequiringRegistration(NorveRixAssemblies);
        registerOverrides?.Invoke(container);

        await container.Resolve<IConfigurationManager>().LoadConfigurationAsync().ConfigureAwait(false);

        Log.Logger = CreateLogger(container.Resolve<LoggingOptions>());
        container.RegisterInstance(Log.Logger);

        using (var context = container.Resolve<IHyperContextFactory>().CreateHyperContext())
        {
            await context.Database.EnsureCreatedAsync().ConfigureAwait(false);
        }

        container.ResolveStartupClasses();

        var apiManager = container.Resolve<IApiManager>();
        container.Resolve<IImageManager>().InjectMethods(apiManager.RetrieveImageFromMisakaNetworkAsync,
            container.Resolve<IStorageManager>().AddTicketAsync);
        var watchManager = container.Resolve<IWatchManager>();
        container.Resolve<IWatchEntryCache>().InjectEntries(watchManager);
        container.Resolve<IAnimeCache>().InjectEntries(watchManager);
        var importFlowManager = container.Resolve<IImportFlowManager>();
        container.Resolve<IContextMenuAssistant>().InjectMethods(container.Resolve<IGlobalCache>(), importFlowManager);

        await container.Resolve<DataMigrationAssistant>().HandleMigrationAsync().ConfigureAwait(false);
        // Reads the stored sign-in only; signing in through the browser waits for the user to ask. The sign-in is a
        // computer-specific setting, keyed by the computer id that WMI gives on Windows alone.
        if (OperatingSystem.IsWindows())
        {
            await container.Resolve<IXeTokenManager>().PopulateDataAsync().ConfigureAwait(false);
        }

        await container.Resolve<IQueueManager>().InitializeAsync().ConfigureAwait(false);
        await container.Resolve<ISeasonManager>().LoadSeasonDetailsAsync().ConfigureAwait(false);
        // A full history that was never rebuilt holds none of the watch entries stored before it.
        if ((await container.Resolve<IWatchHistoryCache>().GetFullHistoryAsync().ConfigureAwait(false)).LastRebuild is null)
        {
            await watchManager.RebuildHistoryAsync().ConfigureAwait(false);
        }

        await container.Resolve<IRootManager>().InitializeAsync().ConfigureAwait(false);
        importFlowManager.StartQueueProcessing(TimeSpan.Zero);
        return container;
    }

    /// <summary>
    ///     The desktop app calls this once as it closes: the image storage saves its statistics and closes its containers.
    /// </summary>
    /// <param name="container">The container <see cref="StartAsync" /> built</param>
    public static void Shutdown(ContainerSetup container)
    {
        container.Resolve<IImageManager>().RequestShutdown();
    }

    private static ILogger CreateLogger(LoggingOptions options)
    {
        var configuration = new LoggerConfiguration().MinimumLevel.Is(options.LogLevel switch
        {
            "Trace" => LogEventLevel.Verbose,
            "Debug" => LogEventLevel.Debug,
            "Warning" => LogEventLevel.Warning,
            "Error" => LogEventLevel.Error,
            "Critical" => LogEventLevel.Fatal,
            _ => LogEventLevel.Information
        });

        if (options.LogFileEnabled)
        {
            configuration.WriteTo.File(options.LogFilePath);
        }

        if (options.SeqEnabled)
        {
            configuration.WriteTo.Seq(options.SeqHost);
        }

        return configuration.CreateLogger();
    }
}
