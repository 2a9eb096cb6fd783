/*
 * Wraps a predicate as an expression tree, so a query provider can translate it.
 */
using System;
using System.Linq.Expressions;

namespace Tallarel.nVision.Web.DomainCore
{
    public interface IFilter<T>
    {
        Expression<Func<T, bool>> Filter { get; }
    }
}
