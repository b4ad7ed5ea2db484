using NorveRix.Models.Enumerations;
using NorveRix.Models.FileProcessing;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Interfaces.Managers;

/// <summary>
/// Singleton registration; each processor handles the single step named by ProcessorStep.
/// </summary>
[AutomaticConcretionContainerRegistration(ServiceReuse.Singleton)]
public interface ITicketProcessor
{
    /// <summary>
    /// The processing step this class will handle.
    /// </summary>
    FileProcessingStep ProcessorStep { get; }


    /// <summary>
    /// Processes the specified ticket.
    /// </summary>
    /// <param name="ticket">The processing ticket containing the file and progress information.</param>
    /// <returns>A task that completes when all processing waves are finished.</returns>
    Task<ProcessingStepStatus> ProcessStepAsync(ProcessingTicket ticket);
}
