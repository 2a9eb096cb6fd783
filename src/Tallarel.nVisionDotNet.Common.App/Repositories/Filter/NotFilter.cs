using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.Common.App.Repositories.Filter;

/// <summary>
/// Passes the entities that the given filter does not pass.
/// </summary>
public sealed class NotFilter<T>(IFilter<T> filter) : IFilter<T> where T : class, IEntity
{
    public Expression<Func<T, bool>> Filter =>
        Expression.Lambda<Func<T, bool>>(Expression.Not(filter.Filter.Body), filter.Filter.Parameters);
}
