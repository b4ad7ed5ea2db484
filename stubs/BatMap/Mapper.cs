// Stand-in for BatMap's static Mapper (BatMap is not served here): copies properties by name through reflection.
using System.Collections;
using System.Collections.Concurrent;
using System.Reflection;

namespace BatMap;

/// <summary>
///     Builds a TOut and copies every readable public property of the source into the public
///     settable property of the same name. Values of an assignable type are copied as they are; an
///     enum goes to another enum type by member name (by number when the name is missing); a
///     nullable goes to its plain type when it has a value; a collection goes to a list or array of
///     another element type item by item; any other class is mapped the same way in turn. Properties
///     with no counterpart, or whose types cannot be converted, are left at the target's defaults.
/// </summary>
public static class Mapper
{
    private static readonly ConcurrentDictionary<(Type, Type), (PropertyInfo Source, PropertyInfo Target)[]> PropertyPairs = new();

    public static TOut Map<TIn, TOut>(TIn source)
    {
        return (TOut)MapObject(source, typeof(TOut))!;
    }

    public static List<TOut> Map<TIn, TOut>(IEnumerable<TIn> source)
    {
        return source.Select(Map<TIn, TOut>).ToList();
    }

    private static object? MapObject(object? source, Type targetType)
    {
        if (source is null)
            return null;

        var target = Activator.CreateInstance(targetType, true)!;
        foreach (var (sourceProperty, targetProperty) in GetPropertyPairs(source.GetType(), targetType))
        {
            var value = sourceProperty.GetValue(source);
            if (TryConvert(value, targetProperty.PropertyType, out var converted))
                targetProperty.SetValue(target, converted);
        }

        return target;
    }

    private static (PropertyInfo Source, PropertyInfo Target)[] GetPropertyPairs(Type sourceType, Type targetType)
    {
        return PropertyPairs.GetOrAdd((sourceType, targetType), key =>
        {
            var targetProperties = key.Item2.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(x => x.SetMethod is { IsPublic: true } && x.GetIndexParameters().Length == 0)
                .ToDictionary(x => x.Name);

            return key.Item1.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(x => x.GetMethod is { IsPublic: true } && x.GetIndexParameters().Length == 0)
                .Where(x => targetProperties.ContainsKey(x.Name))
                .Select(x => (x, targetProperties[x.Name]))
                .ToArray();
        });
    }

    private static bool TryConvert(object? value, Type targetType, out object? converted)
    {
        converted = null;

        if (value is null)
            // A null only goes where null can be stored.
            return !targetType.IsValueType || Nullable.GetUnderlyingType(targetType) is not null;

        if (targetType.IsInstanceOfType(value))
        {
            converted = value;
            return true;
        }

        var plainTarget = Nullable.GetUnderlyingType(targetType) ?? targetType;
        if (plainTarget.IsInstanceOfType(value))
        {
            converted = value;
            return true;
        }

        if (plainTarget.IsEnum && value is Enum)
        {
            converted = Enum.TryParse(plainTarget, value.ToString(), false, out var byName) && Enum.IsDefined(plainTarget, byName!)
                ? byName
                : Enum.ToObject(plainTarget, Convert.ToInt64(value));
            return true;
        }

        if (value is IEnumerable items && value is not string)
        {
            if (!TryGetElementType(targetType, out var elementType))
                return false;

            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType))!;
            foreach (var item in items)
            {
                if (TryConvert(item, elementType, out var convertedItem))
                    list.Add(convertedItem);
            }

            if (targetType.IsArray)
            {
                var array = Array.CreateInstance(elementType, list.Count);
                list.CopyTo(array, 0);
                converted = array;
            }
            else
            {
                converted = list;
            }

            return targetType.IsInstanceOfType(converted);
        }

        if (plainTarget.IsClass && !plainTarget.IsAbstract && plainTarget != typeof(string) && !value.GetType().IsValueType && value is not string)
        {
            converted = MapObject(value, plainTarget);
            return true;
        }

        return false;
    }

    private static bool TryGetElementType(Type targetType, out Type elementType)
    {
        if (targetType.IsArray)
        {
            elementType = targetType.GetElementType()!;
            return true;
        }

        // List<T>, IList<T>, ICollection<T>, IEnumerable<T> and IReadOnlyList<T> targets all take a
        // List<T>.
        if (targetType.IsGenericType && targetType.GetGenericArguments().Length == 1 &&
            targetType.IsAssignableFrom(typeof(List<>).MakeGenericType(targetType.GetGenericArguments()[0])))
        {
            elementType = targetType.GetGenericArguments()[0];
            return true;
        }

        elementType = typeof(object);
        return false;
    }
}
