/*
 * Base single-entity contract for IDatabaseEntity classes: add or update, delete by id, fetch by
 * id, and list all ids.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using NorveRix.Models.Interfaces;

namespace NorveRix.Repository.Interfaces;

public interface IRepository<T> where T : class, IDatabaseEntity
{
    Task<bool> AddOrUpdateAsync(T model);
    Task<bool> DeleteAsync(int id);
    Task<IEnumerable<int>> GetAllIdsAsync();
    Task<T> GetByIdAsync(int id);
}
