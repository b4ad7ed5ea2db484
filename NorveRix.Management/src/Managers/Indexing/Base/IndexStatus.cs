/*
 * States that IIndexManager.Status reports for an index.
 */
namespace NorveRix.Management.Managers.Indexing.Base;

public enum IndexStatus
{
    Building,
    Optimizing,
    Searching,
    Idle,
    Adding,
}
