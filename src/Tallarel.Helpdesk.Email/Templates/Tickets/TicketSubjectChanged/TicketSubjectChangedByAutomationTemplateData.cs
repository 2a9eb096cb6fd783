/*
 * Carries a subject change made by an automation. It holds the automation's name, the old and new
 * subject strings, the change event, the ticket link and the single watcher who receives the
 * notice.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Settings;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Users.TicketWatchers;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketSubjectChanged
{
	/// <summary>
	/// Template data for TicketSubjectChangedByAutomation event.
	/// </summary>
	public class TicketSubjectChangedByAutomationTemplateData : ATicketTemplateData
	{
		public string AutomationName { get; set; }

		public string NewSubject { get; set; }

		public string OldSubject { get; set; }

		/// <summary>
		/// Passed by the automation watcher template into its outgoing email stamp.
		/// </summary>
		public TicketSubjectChangedEvent TicketSubjectChangedEvent { get; set; }

		public Uri TicketUrl { get; set; }

		/// <summary>
		/// Recipient of the automation watcher template; one watcher per instance.
		/// </summary>
		public User Watcher { get; set; }
	}
}
