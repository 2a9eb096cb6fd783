/*
 * Holds the input for ticket-created notices. It names three user roles (Assignee, Creator and
 * Requester) along with the creation event and the ticket link. Unlike the other ticket data
 * classes here, it has no Watcher property.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Settings;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Users.TicketWatchers;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketCreated
{
	/// <summary>
	/// Template data for TicketCreated event.
	/// </summary>
	public class TicketCreatedTemplateData : ATicketTemplateData
	{
		public User Assignee { get; set; }

		public User Creator { get; set; }

		public User Requester { get; set; }

		public TicketCreatedEvent TicketCreatedEvent { get; set; }

		public Uri TicketUrl { get; set; }
	}
}
