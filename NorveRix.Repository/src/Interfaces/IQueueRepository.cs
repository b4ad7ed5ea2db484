/*
 * An empty interface: the queue repository adds nothing to IBatchRepository of DomainQueueModel.
 */
using NorveRix.Models.User;

namespace NorveRix.Repository.Interfaces;

public interface IQueueRepository : IBatchRepository<DomainQueueModel>
{
}
