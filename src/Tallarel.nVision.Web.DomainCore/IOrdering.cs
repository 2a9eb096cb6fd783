/*
 * Turns an object into an IOrder that can sort a query of TEntity.
 */
namespace Tallarel.nVision.Web.DomainCore
{
    public interface IOrdering<TEntity>
    {
        IOrder<TEntity> AsOrder();
    }
}
