// Stand-in for VaraniumSharp's container registration attributes (VaraniumSharp is not served here).
using VaraniumSharp.Enumerations;

namespace VaraniumSharp.Attributes;

/// <summary>
///     Registers the class in the container under <see cref="ServiceType" />.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, Inherited = false)]
public class AutomaticContainerRegistrationAttribute : Attribute
{
    public AutomaticContainerRegistrationAttribute(Type interfaceType, ServiceReuse serviceReuse = ServiceReuse.Default)
    {
        ServiceType = interfaceType;
        Reuse = serviceReuse;
    }

    public Type ServiceType { get; }

    public ServiceReuse Reuse { get; set; }

    /// <summary>
    ///     Resolve the class once the container is built, so it starts without anyone asking for it.
    /// </summary>
    public bool AutoResolveAtStartup { get; set; }
}

/// <summary>
///     Registers the class under its own type; on an interface, registers every class that implements it under the
///     interface.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, Inherited = false)]
public class AutomaticConcretionContainerRegistrationAttribute : Attribute
{
    public AutomaticConcretionContainerRegistrationAttribute(ServiceReuse serviceReuse = ServiceReuse.Default)
    {
        Reuse = serviceReuse;
    }

    public ServiceReuse Reuse { get; set; }

    public bool AutoResolveAtStartup { get; set; }
}
