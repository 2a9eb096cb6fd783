/*
 * Wraps an entity predicate as an expression tree rather than as a compiled delegate.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using System;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Common.App.Repositories.Filter;

public interface IFilter<T> where T : class, IEntity
{
    Expression<Func<T, bool>> Filter { get; }
}
