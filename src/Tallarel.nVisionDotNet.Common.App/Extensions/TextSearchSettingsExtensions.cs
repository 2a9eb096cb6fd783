/*
 * Filters a query by substring matches. Each public string property set on the spec's Fields
 * object is matched by name to a string property of the entity. A row is kept when any of those
 * columns contains its value. Matching is case-insensitive unless CaseSensitive is set.
 */
using System.Linq.Expressions;
using System.Reflection;
using Tallarel.nVisionDotNet.Common.Contracts.Queries;

namespace Tallarel.nVisionDotNet.Common.App.Extensions;

public static class TextSearchSettingsExtensions
{
    public static IQueryable<TEntity> WithTextSearchFiltering<TEntity, TSearchSpec>(this IQueryable<TEntity> entities,
        TextSearchSettings<TSearchSpec>? spec) where TSearchSpec : class
    {
        // No spec, or a spec without Fields, means no filter.
        if (spec?.Fields is not {} fieldFilter) return entities;

        var entityType = typeof(TEntity);
        var searchType = typeof(TSearchSpec);

        // Parameter expression for `e => ...`
        var parameter = Expression.Parameter(entityType, "e");

        // Build the OR expression from all non-null, non-empty string fields
        Expression? body = null;

        foreach (var prop in searchType.GetProperties(BindingFlags.Instance | BindingFlags.Public))
        {
            // Null, empty and non-string values are ignored; if none remain, the query comes back
            // unfiltered.
            if (prop.GetValue(fieldFilter) is not string value || string.IsNullOrEmpty(value))
                continue;

            // The entity lookup by name is case-sensitive, and a name that is missing on the
            // entity or not a string there throws instead of being skipped.
            var entityProp = entityType.GetProperty(prop.Name);
            if (entityProp == null || entityProp.PropertyType != typeof(string))
                throw new InvalidOperationException(
                    $"Property '{prop.Name}' not found on entity type '{entityType.Name}' or is not of type string.");

            var memberExpression = Expression.Property(parameter, entityProp);

            Expression left = memberExpression, right = Expression.Constant(value);

            // Both sides are lowered, the column through a ToLower call inside the expression and
            // the search text here, so a Name of "AB" matches the search "ab".
            if (!spec.CaseSensitive)
            {
                // Expression: e.Property.ToLower()
                var toLowerMethod = typeof(string).GetMethod(nameof(string.ToLower), Type.EmptyTypes);
                left = Expression.Call(memberExpression, toLowerMethod!);
                right = Expression.Constant(value.ToLower());
            }

            var containsMethod = typeof(string).GetMethod(nameof(string.Contains), [typeof(string)]);
            var containsCall = Expression.Call(left, containsMethod!, right);

            // Conditions are joined with OrElse, so Name="ab" and Code="x" give e =>
            // e.Name.ToLower().Contains("ab") || e.Code.ToLower().Contains("x").
            body = body == null ? containsCall : Expression.OrElse(body, containsCall);
        }

        if (body != null)
        {
            var lambda = Expression.Lambda<Func<TEntity, bool>>(body, parameter);
            return entities.Where(lambda);
        }

        return entities;
    }
}
