using System.ComponentModel;
using MisakaNetwork.TransferModels.Enumerations;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.ApiRequests.Payloads;

/// <summary>
///     Holds the request method a payload is run through and the outcome it reports.
/// </summary>
public abstract class ApiPayloadBase : IApiPayload, INotifyPropertyChanged
{
    private readonly Func<IApiPayload, Task<bool>> _requestMethod;

    protected ApiPayloadBase(Func<IApiPayload, Task<bool>> requestMethod)
    {
        _requestMethod = requestMethod;
    }

    public string ErrorDetails { get; set; } = string.Empty;

    public RetrievalStrategy RetrievalStrategy { get; set; }

    public event PropertyChangedEventHandler? PropertyChanged;

    public Task<bool> ExecuteAsync()
    {
        return _requestMethod(this);
    }
}
