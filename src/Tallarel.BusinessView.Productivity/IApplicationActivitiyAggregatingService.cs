/*
 * Contract for turning a query of user application activity units into a query of
 * ApplicationActivity rows grouped per day.
 */
using System.Linq;
using Tallarel.BusinessView.DomainModel.Activity;
using Tallarel.BusinessView.DomainModel.Applications;

namespace Tallarel.BusinessView.Productivity
{
    public interface IApplicationActivitiyAggregatingService
    {
        IQueryable<ApplicationActivity> GetDataGroupedByDay(IQueryable<UserApplicationActivityUnit> applicationActivityUnits);
    }
}
