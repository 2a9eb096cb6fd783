/*
 * Carries a category change made by an automation. It holds the automation's name, the old and new
 * categories, the change event and the ticket link, plus the single watcher who receives the
 * notice.
 */
using System;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Settings;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Users.TicketWatchers;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketCategoryChanged
{
	/// <summary>
	/// Template data for TicketCategoryChangedByAutomation event.
	/// </summary>
	public class TicketCategoryChangedByAutomationTemplateData : ATicketTemplateData
	{
		public string AutomationName { get; set; }

		public Category NewCategory { get; set; }

		public Category OldCategory { get; set; }

		/// <summary>
		/// Passed by the watcher template into its outgoing email stamp.
		/// </summary>
		public TicketCategoryChangedEvent TicketCategoryChangedEvent { get; set; }

		public Uri TicketUrl { get; set; }

		/// <summary>
		/// Recipient of the automation watcher template.
		/// </summary>
		public User Watcher { get; set; }
	}
}
