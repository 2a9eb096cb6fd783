/*
 * Describes a partial update of an Automation chosen by Id, with one PropertyUpdater per editable
 * property. CreationDate and Deleted have no updater here, so this type cannot change them.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets
{
	public class TicketAutomationUpdater : IEntityUpdater<Guid, Automation>
	{
		public PropertyUpdater<IEnumerable<AutomationAction>> Actions { get; set; }

		public PropertyUpdater<AutomationTrigger> AutomationTrigger { get; set; }

		public PropertyUpdater<IEnumerable<AutomationCondition>> Conditions { get; set; }

		public PropertyUpdater<string> Description { get; set; }
		public Guid Id { get; set; }

		public PropertyUpdater<bool> IsActive { get; set; }

		public PropertyUpdater<Quantifier> Quantifier { get; set; }

		public PropertyUpdater<string> Subject { get; set; }
	}
}
