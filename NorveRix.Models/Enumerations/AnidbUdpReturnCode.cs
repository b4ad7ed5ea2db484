namespace NorveRix.Models.Enumerations;

/// <summary>
///     The codes AniDB's UDP API answers the AUTH, FILE, MYLISTADD, VOTE and LOGOUT commands with.
/// </summary>
public enum AnidbUdpReturnCode
{
    LoginAccepted = 200,
    LoginAcceptedNewVersion = 201,
    LoggedOut = 203,
    MylistEntryAdded = 210,
    File = 220,
    Voted = 260,
    VoteUpdated = 262,
    FileAlreadyInMylist = 310,
    MylistEntryEdited = 311,
    NoSuchFile = 320,
    NoSuchEntry = 330,
    LoginFailed = 500,
    LoginFirst = 501,
    AccessDenied = 502,
    ClientVersionOutdated = 503,
    ClientBanned = 504,
    IllegalInputOrAccessDenied = 505,
    InvalidSession = 506,
    Banned = 555,
    UnknownCommand = 598,
    InternalServerError = 600,
    OutOfService = 601,
    ServerBusy = 602,
    Timeout = 604
}
