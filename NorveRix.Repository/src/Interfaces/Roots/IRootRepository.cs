/*
 * Stores DomainStorageRoot records and also manages DomainDrive entries. It offers batch root
 * updates and separate delete methods for drives and for roots.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using NorveRix.Models.Roots;

namespace NorveRix.Repository.Interfaces.Roots;

public interface IRootRepository: IRepository<DomainStorageRoot>
{
    Task AddOrUpdateDriveAsync(DomainDrive model);

    Task<bool> BatchUpdateRootsAsync(IList<DomainStorageRoot> roots);

    Task<bool> DeleteDriveAsync(int id);

    Task<bool> DeleteRootAsync(int id);

    Task<List<DomainDrive>> GetAllDomainDrivesAsync();

    Task<List<DomainStorageRoot>> GetAllRootsAsync();
}
