/*
 * Base contract for storage entities: an id, a nullable deletion time, serialized JSON, and
 * conversion to and from the read model.
 */
using NorveRix.Models.Interfaces;

namespace NorveRix.Database.Interfaces
{
    public interface IStorageModel<TX> where TX : IDatabaseEntity
    {
        int Id { get; }

        DateTime? IsDeleted { get; set; }

        string Json { get; }

        TX GetReadmodel();

        void Update(TX data);
    }
}
