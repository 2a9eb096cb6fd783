/*
 * Shared base for visibility updates: a condition array, plus a mode and a quantifier that are
 * wrapped in PropertyUpdater.
 */
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.Helpdesk.RestModels.TicketVisibility
{
    public abstract class VisibilitySettingsUpdate
    {
        public BaseCondition[] Conditions { get; set; }

        public PropertyUpdater<TicketVisibilityMode> Mode { get; set; }

        public PropertyUpdater<ConditionOperator> Quantifier { get; set; }
    }
}
