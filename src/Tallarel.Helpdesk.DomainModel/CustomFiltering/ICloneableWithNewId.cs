/*
 * Requires a CloneWithNewId method that returns a TEntity.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFiltering
{
    public interface ICloneableWithNewId<TEntity>
    {
        TEntity CloneWithNewId();
    }
}
