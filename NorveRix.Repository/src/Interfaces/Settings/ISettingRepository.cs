/*
 * Stores DomainSettingModel records and also reads or deletes them by string key. GetByKey is the
 * synchronous form of the key read.
 */
using System.Threading.Tasks;
using NorveRix.Models.SettingPersistence;

namespace NorveRix.Repository.Interfaces.Settings;

public interface ISettingRepository : IRepository<DomainSettingModel>
{
    Task<bool> DeleteByKeyAsync(string key);
    DomainSettingModel GetByKey(string key);
    Task<DomainSettingModel> GetByKeyAsync(string key);
}
