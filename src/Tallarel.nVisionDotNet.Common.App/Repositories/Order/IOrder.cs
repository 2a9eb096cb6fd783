/*
 * Applies an ordering to a query and returns the ordered query.
 */
using System.Linq;

namespace Tallarel.nVisionDotNet.Common.App.Repositories.Order;

public interface IOrder<T>
{
    IOrderedQueryable<T> ToOrderExpression(IQueryable<T> entities);
}
