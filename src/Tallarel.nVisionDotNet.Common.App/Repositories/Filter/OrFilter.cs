/*
 * Joins several filters into one OR predicate, moving each filter's body onto one shared parameter
 * so the result is a single lambda.
 */
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.Common.App.Repositories.Filter;

/// <summary>
/// Passes the entities that at least one of the given filters passes.
/// </summary>
public sealed class OrFilter<T>(params IFilter<T>[] filters) : IFilter<T> where T : class, IEntity
{
    public Expression<Func<T, bool>> Filter
    {
        get
        {
            var parameter = Expression.Parameter(typeof(T), "x");
            // Bodies are folded left to right, so filters A, B, C become (A || B) || C; with an
            // empty array, Aggregate throws.
            var body = filters
                .Select(x => new ParameterReplacer(x.Filter.Parameters[0], parameter).Visit(x.Filter.Body))
                .Aggregate(Expression.OrElse);
            return Expression.Lambda<Func<T, bool>>(body, parameter);
        }
    }

    private sealed class ParameterReplacer(ParameterExpression from, ParameterExpression to) : ExpressionVisitor
    {
        protected override Expression VisitParameter(ParameterExpression node) => node == from ? to : node;
    }
}
