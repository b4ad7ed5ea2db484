// Stand-in for VaraniumSharp's shaping attributes (VaraniumSharp is not served here).
namespace VaraniumSharp.Attributes.Shaping;

/// <summary>
///     Marks a property a list can be shaped by; the shaping controls show <see cref="Header" /> (the property's name
///     when not set) and <see cref="Tooltip" /> for it.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public abstract class ShapingPropertyAttribute : Attribute
{
    public string? Header { get; set; }

    public string? Tooltip { get; set; }
}
