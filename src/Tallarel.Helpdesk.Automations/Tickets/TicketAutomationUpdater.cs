/*
 * Carries changes to an existing ticket automation. Id selects the automation, and each other
 * property wraps one automation field in a PropertyUpdater. The Action alias keeps the domain
 * Action type from clashing with System.Action, since System is also imported.
 */
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.PropertyUpdater;
using System;
using System.Collections.Generic;
using Action = Tallarel.Helpdesk.DomainModel.Automations.Action;

namespace Tallarel.Helpdesk.Automations.Tickets
{
    public class TicketAutomationUpdater : IEntityUpdater<Guid, Tallarel.Helpdesk.DomainModel.Automations.Automation>
    {
        public Guid Id { get; set; }
        public PropertyUpdater<string> Subject { get; set; }
        public PropertyUpdater<string> Description { get; set; }
        public PropertyUpdater<bool> IsActive { get; set; }
        public PropertyUpdater<Quantifier> Quantifier { get; set; }
        public PropertyUpdater<AutomationTrigger> AutomationTrigger { get; set; }
        public PropertyUpdater<IEnumerable<Action>> Actions { get; set; }
        public PropertyUpdater<IEnumerable<Condition>> Conditions { get; set; }
    }
}
