using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Interfaces.Wrappers;
using NorveRix.Models.Enumerations;
using Serilog;

namespace NorveRix.Controls.SourceLink;

/// <inheritdoc />
[ExcludeFromCodeCoverage]
public sealed class SourceLinkDetails(
    IClipboardWrapper clipboardWrapper,
    IOpenInAssistant openInAssistant,
    IApiManager apiManager,
    DataProviders provider) :
        INotifyPropertyChanged
{
    private readonly IApiManager _apiManager = apiManager;
    private readonly IClipboardWrapper _clipboardWrapper = clipboardWrapper;

    private readonly IOpenInAssistant _openInAssistant = openInAssistant;

    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    ///     Flag indicating whether the EntryId can be copied.
    /// </summary>
    public bool CanCopy
    {
        // PropertyChanged.Fody weaves change notification into these auto-property setters, so
        // bindings update without an explicit raise.
        get;
        set;
    }

    /// <summary>
    ///     Flag indicating whether the related entry can be opened.
    /// </summary>
    public bool CanOpen
    {
        get;
        set;
    }

    /// <summary>
    ///     Flag indicating whether the related entry can be refreshed.
    /// </summary>
    public bool CanRefresh
    {
        get;
        set;
    }

    /// <summary>
    ///     The associated entry id.
    /// </summary>
    public string EntryId
    {
        get;
        set;
    } = StaticStrings.Unknown;

    /// <summary>
    ///     The date of last update, for the related entry.
    /// </summary>
    public string LastUpdate
    {
        get;
        set;
    } = StaticStrings.Unknown;

    /// <summary>
    ///     Which provider the SourceLinkDetails are for.
    /// </summary>
    public DataProviders Provider { get; } = provider;

    /// <summary>
    ///     The title of the related entry.
    /// </summary>
    public string Title
    {
        get;
        set;
    } = StaticStrings.None;

    /// <summary>
    ///     Copies the EntryId to the clipboard if <see cref="CanCopy" /> is <see langword="true" />.
    /// </summary>
    public void CopyEntryId() => _clipboardWrapper.CopyText(
        CanCopy ? EntryId.ToString(CultureInfo.InvariantCulture) : "");

    /// <summary>
    ///     Opens the related entry in the default browser.
    /// </summary>
    public void OpenInBrowser()
    {
        // The header must exactly match an OpenDetails Header, or First throws. Providers not
        // listed here throw before any lookup.
        var header = Provider switch
        {
            DataProviders.Anidb => "AniDB",
            DataProviders.AniList => "AniList",
            DataProviders.Mal => "MyAnimeList",
            var _ => throw new ArgumentOutOfRangeException($"{Provider} is not supported.")
        };

        _openInAssistant.OpenDetails.First(x => x.Header == header)
            .Open(EntryId);
    }

    /// <summary>
    ///     Processes a ticket to get the anime from the provider to populate the MisakaNetwork.
    /// </summary>
    public void RetrieveAnimeFromMisakaNetwork()
    {
        // Cleared before the request so a second click cannot queue a duplicate ticket while one
        // is in flight.
        CanRefresh = false;
        // Requires CanOpen, which means the network is up and a show is shown. A placeholder
        // EntryId fails parsing, so nothing is sent.
        if (CanOpen && int.TryParse(EntryId, out var id))
        {
            // Runs on the thread pool so the high-priority request does not block the UI thread.
            _ = Task.Run(async () =>
            {
                try
                {
                    await _apiManager.RetrieveAnimeFromMisakaNetwork(
                            Provider,
                            id,
                            TicketPriority.High,
                            $"{EntryId} - {Title}",
                            true)
                       .ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    Log.Logger.Error(ex, "Could not retrieve {EntryId} from the Misaka Network", EntryId);
                }
                finally
                {
                    // Re-enabled once the call returns or fails. The context may also re-enable it
                    // when the matching ticket completes.
                    CanRefresh = true;
                }
            });
        }
    }
}
