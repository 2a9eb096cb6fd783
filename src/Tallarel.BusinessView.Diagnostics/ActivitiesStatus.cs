/*
 * Holds four integer counts, split between application and website sources: one of activity units
 * and one of daily activities for each.
 */
namespace Tallarel.BusinessView.Diagnostics
{
    public class ActivitiesStatus
    {
        public int ApplicationActivityUnitsCount { get; set; }

        public int DailyApplicationActivitiesCount { get; set; }

        public int DailyWebsiteActivitiesCount { get; set; }

        public int WebsiteActivityUnitsCount { get; set; }
    }
}
