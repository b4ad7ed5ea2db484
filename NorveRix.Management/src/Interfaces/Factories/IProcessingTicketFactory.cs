/*
 * Creates processing tickets for a file path and operation. InjectMethods supplies a function from
 * path to storage root whose result may be null.
 */
using NorveRix.Models.Enumerations;
using NorveRix.Models.FileProcessing;
using NorveRix.Models.Roots;

namespace NorveRix.Management.Interfaces.Factories;

public interface IProcessingTicketFactory
{
    ProcessingTicket CreateProcessingTicket(string filePath, FileOperation fileOperation);
    void InjectMethods(Func<string, DomainStorageRoot?> getRootForPath);
}
