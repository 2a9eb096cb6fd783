/*
 * Carries an update to a user's ticket visibility settings, identified by Id. The operator and the
 * visibility mode are each wrapped in a PropertyUpdater, and the conditions come as an array of
 * condition updaters.
 */
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Vision.Web.PropertyUpdater;
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketsVisibility
{
    public class TicketVisibilitySettingsUpdater : IEntityUpdater<Guid, UserTicketVisibilitySettings>
    {
        public TicketVisibilityConditionsBaseUpdater[] Conditions { get; set; }
        public Guid Id { get; set; }
        public PropertyUpdater<ConditionOperator> Operator { get; set; }
        public PropertyUpdater<TicketVisibilityMode> TicketVisibilityMode { get; set; }
    }
}
