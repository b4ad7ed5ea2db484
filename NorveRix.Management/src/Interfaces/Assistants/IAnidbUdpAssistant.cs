/*
 * Declares the contract for an AniDB UDP session: storing credentials and options, setting up the
 * connection, logging in and out, and sending payload-based requests to add files to a list, vote
 * for a show and fetch file details. It raises property change notifications, so its status flags
 * can be bound and observed.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using NorveRix.Management.Assistants.Anidb;
using NorveRix.Models.Interfaces;


namespace NorveRix.Management.Interfaces.Assistants;

public interface IAnidbUdpAssistant : INotifyPropertyChanged
{
    /// <summary>
    /// Raised with a PushbackRequest to ask listeners to add a file to the list.
    /// </summary>
    event EventHandler<PushbackRequest> AddFileToListRequest;

    public bool AttemptingLogin { get; set; }

    bool CriticalError { get; }

    bool IsConnected { get; }

    bool IsLoggedIn { get; }

    /// <summary>
    /// Settable, so callers can change the wait between requests, measured in milliseconds.
    /// </summary>
    int RequestWaitTimeInMilliseconds { get; set; }

    bool WaitingForResponse { get; }

    Task<bool> AddToMyListAsync(IApiPayload payload);

    AnidbSecureOptions GetAnidbOptions();

    Task<bool> LoginAsync();

    Task LogoutAsync();

    Task<bool> PermaVoteForShowAsync(IApiPayload payload);

    Task<bool> RetrieveFileDetailsAsync(IApiPayload payload);

    Task SaveConfigurationAsync(bool addFiles, bool syncFiles);

    Task SetupAvDumpCredentialsAsync(string username, string password, bool generateAvDump);
    void SetupConnection();

    Task SetupCredentialsAsync(string username, string password);
}
