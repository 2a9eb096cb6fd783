/*
 * Holds a single Name string, used as the search-settings type argument for daily activity
 * specifications.
 */
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Applications.Filters
{
    public class ApplicationDailySearchSpecification
    {
        public string Name { get; set; }
    }
}
