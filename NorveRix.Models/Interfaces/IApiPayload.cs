using System.ComponentModel;
using MisakaNetwork.TransferModels.Enumerations;

namespace NorveRix.Models.Interfaces;

/// <summary>
///     The data of an API request, run through the request method it was created with.
/// </summary>
public interface IApiPayload : INotifyPropertyChanged
{
    string ErrorDetails { get; set; }

    RetrievalStrategy RetrievalStrategy { get; set; }

    /// <summary>
    ///     Runs the request method on this payload.
    /// </summary>
    Task<bool> ExecuteAsync();
}
