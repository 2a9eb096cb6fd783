/*
 * Holds two integer user ids, each wrapped in PropertyUpdater, for comparing visibility settings.
 */
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.Helpdesk.RestModels.TicketVisibility
{
    public class TicketVisibilitySettingsComparisionModel
    {
        public PropertyUpdater<int> UserIdToCompare { get; set; }

        public PropertyUpdater<int> UserOriginId { get; set; }
    }
}
