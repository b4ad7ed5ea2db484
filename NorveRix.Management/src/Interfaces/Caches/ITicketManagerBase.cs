/*
 * Declares a generic ticket queue held in an ObservableCollection. It has async adding, a nullable
 * selected item, an int count event, a per-ticket completion event and a call to clear completed
 * tickets.
 */
using System.Collections.ObjectModel;

namespace NorveRix.Management.Interfaces.Caches;

public interface ITicketManagerBase<T>
{
    event EventHandler<int>? TicketCountUpdated;
    event EventHandler<T>? TicketProcessingCompleted;
    T? SelectedItem { get; set; }
    ObservableCollection<T> TicketCollection { get; }
    Task<bool> AddTicketAsync(T ticket);
    void ClearCompletedTickets();
}
