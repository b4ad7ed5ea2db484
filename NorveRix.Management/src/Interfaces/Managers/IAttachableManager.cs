/*
 * Declares a pair of parameterless synchronous calls, one for attaching a reference and one for
 * removing it.
 */
namespace NorveRix.Management.Interfaces.Managers;

public interface IAttachableManager
{
    void AttachReference();
    void RemoveReference();
}
