// Stand-in for VaraniumSharp's dependency injection container (VaraniumSharp is not served here):
// registrations come from the Automatic*ContainerRegistration attributes of the assemblies it is given.
using System.Collections;
using System.Reflection;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using VaraniumSharp.Interfaces.DependencyInjection;

namespace VaraniumSharp.Interfaces.DependencyInjection
{
    public interface IContainerFactoryWrapper
    {
        T Resolve<T>();

        IEnumerable<T> ResolveMany<T>();
    }
}

namespace VaraniumSharp.DependencyInjection
{
    /// <summary>
    ///     Builds instances by constructor injection (the public constructor with the most parameters).
    ///     Arrays and lists of an interface receive every registration of it; a single resolve takes the
    ///     last one registered, so a later registration stands in place of an earlier one.
    /// </summary>
    public sealed class ContainerSetup : IContainerFactoryWrapper
    {
        private readonly Dictionary<Type, List<Registration>> _registrations = new();
        private readonly List<Type> _startupTypes = new();
        private readonly object _lock = new();

        public ContainerSetup()
        {
            RegisterInstance<IContainerFactoryWrapper>(this);
        }

        /// <summary>
        ///     Registers every class of the assemblies that carries a registration attribute.
        /// </summary>
        public void RetrieveClassesRequiringRegistration(params Assembly[] assemblies)
        {
            var classes = assemblies.SelectMany(x => x.GetTypes())
                .Where(x => x.IsClass && !x.IsAbstract && !x.IsGenericTypeDefinition).ToList();
            foreach (var contract in assemblies.SelectMany(x => x.GetTypes()).Where(x => x.IsInterface))
            {
                foreach (var attribute in contract.GetCustomAttributes<AutomaticConcretionContainerRegistrationAttribute>())
                {
                    foreach (var type in classes.Where(contract.IsAssignableFrom))
                    {
                        Register(contract, type, attribute.Reuse, attribute.AutoResolveAtStartup);
                    }
                }
            }

            foreach (var type in classes)
            {
                foreach (var attribute in type.GetCustomAttributes<AutomaticContainerRegistrationAttribute>())
                {
                    Register(attribute.ServiceType, type, attribute.Reuse, attribute.AutoResolveAtStartup);
                }

                foreach (var attribute in type.GetCustomAttributes<AutomaticConcretionContainerRegistrationAttribute>())
                {
                    Register(type, type, attribute.Reuse, attribute.AutoResolveAtStartup);
                }
            }
        }

        public void Register(Type serviceType, Type implementationType, ServiceReuse reuse, bool autoResolveAtStartup = false)
        {
            lock (_lock)
            {
                Registrations(serviceType).Add(new Registration(implementationType, reuse));
                if (autoResolveAtStartup)
                {
                    _startupTypes.Add(serviceType);
                }
            }
        }

        public void RegisterInstance<T>(T instance) where T : notnull
        {
            lock (_lock)
            {
                Registrations(typeof(T)).Add(new Registration(instance.GetType(), ServiceReuse.Singleton) { Instance = instance });
            }
        }

        /// <summary>
        ///     Resolves once every class registered with AutoResolveAtStartup.
        /// </summary>
        public void ResolveStartupClasses()
        {
            foreach (var type in _startupTypes.Distinct().ToList())
            {
                ResolveAll(type);
            }
        }

        public T Resolve<T>()
        {
            return (T)Resolve(typeof(T));
        }

        public IEnumerable<T> ResolveMany<T>()
        {
            return ResolveAll(typeof(T)).Cast<T>().ToList();
        }

        public object Resolve(Type serviceType)
        {
            return TryResolve(serviceType, out var instance)
                ? instance!
                : throw new InvalidOperationException($"No registration for {serviceType.FullName}");
        }

        private bool TryResolve(Type serviceType, out object? instance)
        {
            lock (_lock)
            {
                if (_registrations.TryGetValue(serviceType, out var registrations) && registrations.Count > 0)
                {
                    instance = Build(registrations[^1]);
                    return true;
                }

                var elementType = serviceType.IsArray
                    ? serviceType.GetElementType()
                    : serviceType.IsGenericType && serviceType.GetGenericTypeDefinition() is var definition
                      && (definition == typeof(IEnumerable<>) || definition == typeof(IList<>) || definition == typeof(List<>)
                          || definition == typeof(IReadOnlyList<>) || definition == typeof(IReadOnlyCollection<>) || definition == typeof(ICollection<>))
                        ? serviceType.GetGenericArguments()[0]
                        : null;
                if (elementType is null)
                {
                    instance = null;
                    return false;
                }

                var all = ResolveAll(elementType);
                var array = Array.CreateInstance(elementType, all.Count);
                for (var i = 0; i < all.Count; i++)
                {
                    array.SetValue(all[i], i);
                }

                instance = serviceType.IsArray || serviceType.IsInterface
                    ? array
                    : Activator.CreateInstance(serviceType, array);
                return true;
            }
        }

        private List<object> ResolveAll(Type serviceType)
        {
            lock (_lock)
            {
                return _registrations.TryGetValue(serviceType, out var registrations)
                    ? registrations.Select(Build).ToList()
                    : [];
            }
        }

        private object Build(Registration registration)
        {
            if (registration.Instance is not null)
            {
                return registration.Instance;
            }

            var constructor = registration.ImplementationType.GetConstructors()
                .OrderByDescending(x => x.GetParameters().Length)
                .FirstOrDefault()
                ?? throw new InvalidOperationException($"{registration.ImplementationType.FullName} has no public constructor");

            var arguments = constructor.GetParameters()
                .Select(parameter => TryResolve(parameter.ParameterType, out var value)
                    ? value
                    : parameter.HasDefaultValue
                        ? parameter.DefaultValue
                        : throw new InvalidOperationException($"Cannot resolve {parameter.ParameterType.FullName} for {registration.ImplementationType.FullName}"))
                .ToArray();
            var instance = constructor.Invoke(arguments);

            if (registration.Reuse is ServiceReuse.Singleton or ServiceReuse.PerScope or ServiceReuse.PerLifetime)
            {
                registration.Instance = instance;
            }

            return instance;
        }

        private List<Registration> Registrations(Type serviceType)
        {
            if (!_registrations.TryGetValue(serviceType, out var registrations))
            {
                registrations = [];
                _registrations[serviceType] = registrations;
            }

            return registrations;
        }

        private sealed class Registration(Type implementationType, ServiceReuse reuse)
        {
            public Type ImplementationType { get; } = implementationType;

            public ServiceReuse Reuse { get; } = reuse;

            public object? Instance { get; set; }
        }
    }
}
