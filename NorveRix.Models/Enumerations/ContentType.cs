namespace NorveRix.Models.Enumerations;

/// <summary>
///     The kind of content a batch retriever or sender handles; batches run in this order.
/// </summary>
public enum ContentType
{
    Tagged,
    Data,
    Image,
    Large
}
