using System;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Settings;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Users.TicketWatchers;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketCommentAdded
{
	/// <summary>
	/// Template data for TicketInternalCommentAdded event.
	/// </summary>
	public class TicketInternalCommentAddedTemplateData : ATicketTemplateData
	{
		/// <summary>
		/// Name of automation.
		/// </summary>
		public string AutomationName { get; set; }

		/// <summary>
		/// Public ticket articles data.
		/// </summary>
		public TicketArticleTemplateData[] Articles { get; set; }

		/// <summary>
		/// Added comment.
		/// </summary>
		public TicketCommentTemplateData CurrentComment { get; set; }

		/// <summary>
		/// Event stamped on each watcher mail for an internal comment; unlike the public-comment
		/// data, this type has no attachments or previous comments.
		/// </summary>
		public TicketCommentAddedEvent TicketCommentAddedEvent { get; set; }

		public Uri TicketUrl { get; set; }

		/// <summary>
		/// Only receiver read by the internal-comment template; no requester field exists, so
		/// internal comments go to watchers only.
		/// </summary>
		public User Watcher { get; set; }
	}
}
