/*
 * Holds the signed-in user's token state: expiration, roles and username. It raises events when a
 * token is acquired or refreshed and when the user logs out.
 */
using System.ComponentModel;
using VaraniumSharp.Oidc.Models;

namespace NorveRix.Management.Interfaces.Managers;

public interface IXeTokenManager : INotifyPropertyChanged
{
    event EventHandler TokenAcquired;

    /// <summary>
    /// The refreshed token passed to handlers can be null.
    /// </summary>
    event EventHandler<TokenData?>? TokenRefreshed;

    event EventHandler UserLoggedOut;
    
    bool CanLogOut { get; }
    
    DateTime ExpirationDate { get; }

    DateTime LocalExpirationDate { get; }

    bool RequiresAuthentication { get; }

    List<string> Roles { get; }

    string? Username { get; }

    Task LogoutAsync();

    Task PopulateDataAsync();

    Task<TokenData?> RetrieveTokenAsync();
}
