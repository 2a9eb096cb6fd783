/*
 * Holds the input shared by the assignee-removed templates. Each template picks its recipient from
 * one property here, and all of them pass TicketAssigneeChangedEvent into their email stamp.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Settings;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Users.TicketWatchers;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketAssigneeRemoved
{
	/// <summary>
	/// Template data for TicketAssigneeRemoved event.
	/// </summary>
	public class TicketAssigneeRemovedTemplateData : ATicketTemplateData
	{
		/// <summary>
		/// Recipient of the old-assignee template.
		/// </summary>
		public User OldAssignee { get; set; }

		public User OriginUser { get; set; }

		/// <summary>
		/// Recipient of the root-admin template.
		/// </summary>
		public User SuperAdmin { get; set; }

		public TicketAssigneeChangedEvent TicketAssigneeChangedEvent { get; set; }

		public Uri TicketUrl { get; set; }

		/// <summary>
		/// Recipient of the watcher template; one instance names a single watcher.
		/// </summary>
		public User Watcher { get; set; }
	}
}
