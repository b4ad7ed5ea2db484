// Stand-in for N.EntityFrameworkCore.Extensions' bulk operations (not served here): the work is done through EF Core on the same DbContext.
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;

namespace N.EntityFrameworkCore.Extensions;

/// <summary>
///     Each call writes to the database at once, without waiting for a SaveChanges of the caller.
///     Insert and update save only the given entities (the graph behind their navigations is left
///     alone); they go through SaveChanges, so entities the caller had already marked Added,
///     Modified or Deleted in the change tracker are written with them. Entities that were not
///     tracked before the call are not tracked after it. Insert writes store-generated keys back
///     into the entities.
/// </summary>
public static class DbContextExtensions
{
    /// <summary>
    ///     Keys per delete statement, so that no statement runs into a provider's parameter limit.
    /// </summary>
    private const int DeleteChunkSize = 1000;

    public static Task<int> BulkInsertAsync<T>(this DbContext context, IEnumerable<T> entities,
        CancellationToken cancellationToken = default) where T : class
    {
        return SaveInStateAsync(context, entities, EntityState.Added, cancellationToken);
    }

    public static Task<int> BulkUpdateAsync<T>(this DbContext context, IEnumerable<T> entities,
        CancellationToken cancellationToken = default) where T : class
    {
        return SaveInStateAsync(context, entities, EntityState.Modified, cancellationToken);
    }

    /// <summary>
    ///     Deletes the rows with the keys of the given entities and returns how many rows the
    ///     database removed; rows already gone are not counted. The given entities are no longer
    ///     tracked afterwards.
    /// </summary>
    public static async Task<int> BulkDeleteAsync<T>(this DbContext context, IEnumerable<T> entities,
        CancellationToken cancellationToken = default) where T : class
    {
        var entityList = entities.ToList();
        if (entityList.Count == 0)
            return 0;

        var keyProperties = (context.Model.FindEntityType(typeof(T))
                             ?? throw new InvalidOperationException($"{typeof(T).Name} is not part of the context's model"))
            .FindPrimaryKey()!.Properties
            .Select(x => x.PropertyInfo ?? throw new InvalidOperationException($"The key {x.Name} of {typeof(T).Name} is not a CLR property"))
            .ToList();

        var deleted = 0;
        foreach (var chunk in entityList.Chunk(DeleteChunkSize / keyProperties.Count))
        {
            deleted += await context.Set<T>()
                .Where(BuildKeyPredicate(chunk, keyProperties))
                .ExecuteDeleteAsync(cancellationToken)
                .ConfigureAwait(false);
        }

        foreach (var entity in entityList)
        {
            var entry = context.Entry(entity);
            if (entry.State != EntityState.Detached)
                entry.State = EntityState.Detached;
        }

        return deleted;
    }

    /// <summary>
    ///     x => keys.Contains(x.Key) for a single key, otherwise (x.K1 == a1 &amp;&amp; x.K2 == b1) || ...
    ///     Every value is read through a holder object, so EF Core sends it as a parameter.
    /// </summary>
    private static Expression<Func<T, bool>> BuildKeyPredicate<T>(T[] entities,
        List<System.Reflection.PropertyInfo> keyProperties)
    {
        var parameter = Expression.Parameter(typeof(T), "x");

        if (keyProperties.Count == 1)
        {
            var keyProperty = keyProperties[0];
            var keyValues = Array.CreateInstance(keyProperty.PropertyType, entities.Length);
            for (var i = 0; i < entities.Length; i++)
                keyValues.SetValue(keyProperty.GetValue(entities[i]), i);

            var contains = Expression.Call(typeof(Enumerable), nameof(Enumerable.Contains), [keyProperty.PropertyType],
                AsParameter(keyValues, keyValues.GetType()), Expression.Property(parameter, keyProperty));
            return Expression.Lambda<Func<T, bool>>(contains, parameter);
        }

        Expression? body = null;
        foreach (var entity in entities)
        {
            var match = keyProperties
                .Select(x => (Expression)Expression.Equal(Expression.Property(parameter, x),
                    AsParameter(x.GetValue(entity), x.PropertyType)))
                .Aggregate(Expression.AndAlso);
            body = body is null ? match : Expression.OrElse(body, match);
        }

        return Expression.Lambda<Func<T, bool>>(body!, parameter);
    }

    private static Expression AsParameter(object? value, Type type)
    {
        var holder = Activator.CreateInstance(typeof(StrongBox<>).MakeGenericType(type), value)!;
        return Expression.Field(Expression.Constant(holder), nameof(StrongBox<object>.Value));
    }

    private static async Task<int> SaveInStateAsync<T>(DbContext context, IEnumerable<T> entities, EntityState state,
        CancellationToken cancellationToken) where T : class
    {
        var entityList = entities.ToList();
        if (entityList.Count == 0)
            return 0;

        // With automatic change detection off, setting an entity's state touches only that entity
        // and SaveChanges does not walk into the entities behind its navigations.
        var autoDetectChanges = context.ChangeTracker.AutoDetectChangesEnabled;
        context.ChangeTracker.AutoDetectChangesEnabled = false;

        var entries = entityList.Select(x => context.Entry(x)).ToList();
        var previousStates = entries.Select(x => x.State).ToList();
        var saved = false;
        try
        {
            foreach (var entry in entries)
                entry.State = state;

            var written = await context.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
            saved = true;
            return written;
        }
        finally
        {
            for (var i = 0; i < entries.Count; i++)
            {
                if (previousStates[i] == EntityState.Detached)
                    entries[i].State = EntityState.Detached;
                else if (!saved)
                    entries[i].State = previousStates[i];
            }

            context.ChangeTracker.AutoDetectChangesEnabled = autoDetectChanges;
        }
    }
}
