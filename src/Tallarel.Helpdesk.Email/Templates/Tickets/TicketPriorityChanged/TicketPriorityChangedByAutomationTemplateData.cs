/*
 * Carries a priority change made by an automation. It holds the automation's name, the old and new
 * priorities, the change event, the ticket link and the single watcher who receives the notice.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Settings;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Users.TicketWatchers;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketPriorityChanged
{
	/// <summary>
	/// Template data for TicketPriorityChangedByAutomation event.
	/// </summary>
	public class TicketPriorityChangedByAutomationTemplateData : ATicketTemplateData
	{
		public string AutomationName { get; set; }

		public Tallarel.Helpdesk.DomainModel.Priority NewPriority { get; set; }

		public Tallarel.Helpdesk.DomainModel.Priority OldPriority { get; set; }

		/// <summary>
		/// Passed by the automation watcher template into its outgoing email stamp.
		/// </summary>
		public TicketPriorityChangedEvent TicketPriorityChangedEvent { get; set; }

		public Uri TicketUrl { get; set; }

		/// <summary>
		/// Recipient of the automation watcher template; one watcher per instance.
		/// </summary>
		public User Watcher { get; set; }
	}
}
