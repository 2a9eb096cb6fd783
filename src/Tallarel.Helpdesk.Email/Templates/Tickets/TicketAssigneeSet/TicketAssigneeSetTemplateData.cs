/*
 * Holds the input for the assignee-set templates. The new-assignee template reads NewAssignee, the
 * watcher template reads Watcher, and both stamp their email with TicketAssigneeChangedEvent.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Settings;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Users.TicketWatchers;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketAssigneeSet
{
	/// <summary>
	/// Template data for TicketAssigneeSet event.
	/// </summary>
	public class TicketAssigneeSetTemplateData : ATicketTemplateData
	{
		/// <summary>
		/// Recipient of the new-assignee template.
		/// </summary>
		public User NewAssignee { get; set; }

		public User OriginUser { get; set; }

		public TicketAssigneeChangedEvent TicketAssigneeChangedEvent { get; set; }

		public Uri TicketUrl { get; set; }

		/// <summary>
		/// Recipient of the watcher template; one watcher per instance.
		/// </summary>
		public User Watcher { get; set; }
	}
}
