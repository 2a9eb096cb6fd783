/*
 * Composes boolean predicate expressions with and, or and not. Each input's parameter is rebound
 * onto one fresh parameter, so the result is a single lambda over that parameter rather than a
 * call to the input lambdas. The sequence overloads fold a list left to right through the pairwise
 * ones.
 */
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Common.App.Expressions;

public static class ExpressionCombinerExtensions
{
    public static Expression<Func<T, bool>> AndAlso<T>(
        this Expression<Func<T, bool>> first,
        Expression<Func<T, bool>> second)
    {
        // Both bodies share this fresh parameter. Reusing either input's own parameter would leave
        // the other body referring to a parameter outside the lambda, and compiling that fails.
        var parameter = Expression.Parameter(typeof(T));

        var visitor = new ReplaceParameterVisitor();
        visitor.Add(first.Parameters[0], parameter);
        visitor.Add(second.Parameters[0], parameter);

        // AndAlso short-circuits: second.Body is evaluated only when first.Body is true.
        var body = Expression.AndAlso(first.Body, second.Body);
        return Expression.Lambda<Func<T, bool>>(visitor.Visit(body), parameter);
    }

    public static Expression<Func<T, bool>> AndAlso<T>(this IEnumerable<Expression<Func<T, bool>>> filters)
    {
        Expression<Func<T, bool>>? combined = null;

        foreach (var filter in filters)
            combined = combined == null ? filter : combined.AndAlso(filter);

        // An empty sequence yields an always-true predicate, and a single filter is returned
        // unchanged. Three filters nest as ((a && b) && c).
        return combined ?? (_ => true);
    }

    public static Expression<Func<T, bool>> OrAlso<T>(
        this Expression<Func<T, bool>> first,
        Expression<Func<T, bool>> second)
    {
        var parameter = Expression.Parameter(typeof(T));

        var visitor = new ReplaceParameterVisitor();
        visitor.Add(first.Parameters[0], parameter);
        visitor.Add(second.Parameters[0], parameter);

        var body = Expression.OrElse(first.Body, second.Body);
        return Expression.Lambda<Func<T, bool>>(visitor.Visit(body), parameter);
    }

    public static Expression<Func<T, bool>> OrAlso<T>(this IEnumerable<Expression<Func<T, bool>>> filters)
    {
        Expression<Func<T, bool>>? combined = null;

        foreach (var filter in filters)
            combined = combined == null ? filter : combined.OrAlso(filter);

        // Empty input gives always-true here too, not always-false, so an empty OR list matches
        // everything.
        return combined ?? (x => true);
    }

    public static Expression<Func<T, bool>> Not<T>(this Expression<Func<T, bool>> expression)
    {
        var parameter = Expression.Parameter(typeof(T));

        var visitor = new ReplaceParameterVisitor();
        visitor.Add(expression.Parameters[0], parameter);

        var body = Expression.Not(expression.Body);
        return Expression.Lambda<Func<T, bool>>(visitor.Visit(body), parameter);
    }

    private class ReplaceParameterVisitor : ExpressionVisitor
    {
        private readonly Dictionary<ParameterExpression, ParameterExpression> _map = new();

        public void Add(ParameterExpression from, ParameterExpression to)
        {
            // Indexer assignment lets one parameter be mapped twice without throwing, as when
            // first and second share the same ParameterExpression.
            _map[from] = to;
        }

        protected override Expression VisitParameter(ParameterExpression node)
        {
            if (_map.TryGetValue(node, out var replacement))
            {
                node = replacement;
            }
            return base.VisitParameter(node);
        }
    }
}
