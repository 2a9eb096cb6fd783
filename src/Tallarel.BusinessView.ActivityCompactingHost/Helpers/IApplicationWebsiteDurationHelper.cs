/*
 * Recalculates a daily application activity's duration, either on its own or taking the given
 * daily website activities into account.
 */
using System.Collections.Generic;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Websites;

namespace Tallarel.BusinessView.ActivityCompactingHost.Helpers
{
    public interface IApplicationWebsiteDurationHelper
    {
        void UpdateApplicationDuration(UserDailyApplicationActivity userDailyApplicationActivity);

        void UpdateApplicationDuration(UserDailyApplicationActivity userDailyApplicationActivity, IEnumerable<UserDailyWebsiteActivity> dailyWebsiteActivities);
    }
}
