/*
 * Carries a subject change made by a user. It holds the old and new subject strings, the acting
 * user in OriginUser, the change event, the ticket link and one watcher. It has OriginUser where
 * the automation variant has AutomationName.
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
	/// Template data for TicketSubjectChangedByUser event.
	/// </summary>
	public class TicketSubjectChangedByUserTemplateData : ATicketTemplateData
	{
		public string NewSubject { get; set; }

		public string OldSubject { get; set; }

		public User OriginUser { get; set; }

		/// <summary>
		/// Passed by the by-user watcher template into its email stamp.
		/// </summary>
		public TicketSubjectChangedEvent TicketSubjectChangedEvent { get; set; }

		public Uri TicketUrl { get; set; }

		/// <summary>
		/// Recipient of the by-user watcher template.
		/// </summary>
		public User Watcher { get; set; }
	}
}
