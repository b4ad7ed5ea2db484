/*
 * Declares a file import queue that exposes all processing tickets and the selected ones as
 * observable collections. Events report step status changes as step and status pairs, one for all
 * tickets and one for the selected ones.
 */
using System.Collections.ObjectModel;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FileProcessing;
using NorveRix.Models.Roots;

namespace NorveRix.Management.Interfaces.Managers;

public interface IImportFlowManager
{
    event EventHandler<KeyValuePair<FileProcessingStep, ProcessingStepStatus>>? ProcessingStepStatusChanged;
    event EventHandler<KeyValuePair<FileProcessingStep, ProcessingStepStatus>>? SelectedProcessingStepStatusChanged;

    ObservableCollection<ProcessingTicket> ProcessingItems { get; }
    ObservableCollection<ProcessingTicket> SelectedItems { get; }

    Task<bool> AddFileForProcessingAsync(string filePath, FileOperation fileOperation);
    void AddTicketBackToFlow(ProcessingTicket ticket);
    /// <summary>
    /// Passes the ticket collection to a function supplied by the caller and returns that
    /// function's result of type T.
    /// </summary>
    T ExecuteLockedQuery<T>(Func<ObservableCollection<ProcessingTicket>, T> func);
    Dictionary<ProcessingStepStatus, int> GetStepCounts();
    void InjectMethods(Func<string, DomainStorageRoot?> getRootForPath);
    /// <summary>
    /// Takes a startup delay as a TimeSpan.
    /// </summary>
    void StartQueueProcessing(TimeSpan startupDelay);
}
