/*
 * Aggregates raw website activities per website and returns the suspended ones alongside.
 */
using System.Collections.Generic;
using Tallarel.BusinessView.DomainModel.Websites;

namespace Tallarel.BusinessView.ActivityCompactingHost.DictionaryBuilding
{
    public interface IWebsiteDictionaryBuilder
    {
        (IList<WebsiteAggregationResult> WebsitesResult, IList<RawWebsiteActivitySuspended> Suspended) GetWebsites(IList<RawWebsiteActivity> activities);
    }
}
