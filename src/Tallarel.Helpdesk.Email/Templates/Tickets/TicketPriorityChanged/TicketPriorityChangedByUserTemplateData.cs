/*
 * Carries a priority change made by a user. It holds the old and new priorities, the acting user
 * in OriginUser, the change event, the ticket link and one watcher. It differs from the automation
 * variant only in naming a user instead of an automation.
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
	/// Template data for TicketPriorityChangedByUser email.
	/// </summary>
	public class TicketPriorityChangedByUserTemplateData : ATicketTemplateData
	{
		public Tallarel.Helpdesk.DomainModel.Priority NewPriority { get; set; }

		public Tallarel.Helpdesk.DomainModel.Priority OldPriority { get; set; }

		public User OriginUser { get; set; }

		/// <summary>
		/// Passed by the by-user watcher template into its email stamp.
		/// </summary>
		public TicketPriorityChangedEvent TicketPriorityChangedEvent { get; set; }

		public Uri TicketUrl { get; set; }

		/// <summary>
		/// Recipient of the by-user watcher template.
		/// </summary>
		public User Watcher { get; set; }
	}
}
