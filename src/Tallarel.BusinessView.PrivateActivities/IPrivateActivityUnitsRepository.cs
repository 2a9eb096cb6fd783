using Tallarel.BusinessView.DomainModel;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.BusinessView.PrivateActivities
{
    /// <summary>
    /// Private activity per user and time window; only its length is kept.
    /// </summary>
    public interface IPrivateActivityUnitsRepository :
        IAddingRepository<int, PrivateActivityUnit>,
        IAddingRangeRepository<int, PrivateActivityUnit>,
        IReadingRepository<int, PrivateActivityUnit>,
        IReadingAllRepository<int, PrivateActivityUnit>,
        ICompactingRepository<int, PrivateActivityUnit>,
        IRemovingRangeRepository<int, PrivateActivityUnit>
    {
    }
}
