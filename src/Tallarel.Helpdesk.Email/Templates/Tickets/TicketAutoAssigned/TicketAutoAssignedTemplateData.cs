/*
 * Holds the input for the auto-assignment templates. The assignee template reads Assignee, the
 * watcher template reads Watcher, and both stamp with TicketAssigneeChangedEvent.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Settings;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Users.TicketWatchers;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketAutoAssigned
{
	/// <summary>
	/// Template data for TicketAutoAssigned event.
	/// </summary>
	public class TicketAutoAssignedTemplateData : ATicketTemplateData
	{
		/// <summary>
		/// Recipient of the assignee template.
		/// </summary>
		public User Assignee { get; set; }

		public User Creator { get; set; }

		public TicketAssigneeChangedEvent TicketAssigneeChangedEvent { get; set; }

		public Uri TicketUrl { get; set; }

		/// <summary>
		/// Recipient of the watcher template; one watcher per instance.
		/// </summary>
		public User Watcher { get; set; }
	}
}
