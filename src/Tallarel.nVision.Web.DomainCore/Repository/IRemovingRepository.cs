/*
 * Declares deletion by key alone, with no entity type and no constraint on the key.
 */
namespace Tallarel.nVision.Web.DomainCore.Repository
{
    public interface IRemovingRepository<TPKey>
    {
        void Delete(TPKey pkey);
    }
}
