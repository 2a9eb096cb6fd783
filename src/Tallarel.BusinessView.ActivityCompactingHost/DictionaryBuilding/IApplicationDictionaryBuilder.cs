/*
 * Groups raw application activities into per-application results and returns the website
 * activities separately; the second method does the same for website activities and also returns
 * the suspended ones.
 */
using System.Collections.Generic;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Websites;

namespace Tallarel.BusinessView.ActivityCompactingHost.DictionaryBuilding
{
    public interface IApplicationDictionaryBuilder
    {
        (IList<ApplicationActivitiesResult<RawFullApplicationActivity>> CompactedApplicationActivities, IList<RawWebsiteActivity> WebsiteActivities)
            GetApplications(IList<RawApplicationActivity> activities);

        (IList<ApplicationActivitiesResult<RawFullWebsiteActivity>>, IList<RawWebsiteActivitySuspended>) GetWebsiteApplications(IList<RawWebsiteActivity> activities);
    }
}
