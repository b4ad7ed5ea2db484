// Stand-in for VaraniumSharp.DryIoc's DisposableTransient attribute (VaraniumSharp is not served here).
namespace VaraniumSharp.DryIoc.Attributes;

/// <summary>
///     Marks a registration whose transient instances are disposed by their owner, not by the container.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
public class DisposableTransientAttribute : Attribute
{
}
