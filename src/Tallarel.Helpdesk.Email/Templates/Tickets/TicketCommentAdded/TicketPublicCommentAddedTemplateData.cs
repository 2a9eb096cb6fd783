using System;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Settings;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Users.TicketWatchers;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketCommentAdded
{
	/// <summary>
	/// Template data for TicketCommentAdded event.
	/// </summary>
	public class TicketPublicCommentAddedTemplateData : ATicketTemplateData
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
		/// Attachment objects.
		/// </summary>
		public TicketAttachmentTemplateData[] Attachments { get; set; }

		/// <summary>
		/// Added comment.
		/// </summary>
		public TicketCommentTemplateData CurrentComment { get; set; }

		/// <summary>
		/// Ticket comments data.
		/// </summary>
		public TicketCommentTemplateData[] PreviousComments { get; set; }

		/// <summary>
		/// Event placed on each public-comment watcher mail; the attachments above are added inline
		/// only by the public template.
		/// </summary>
		public TicketCommentAddedEvent TicketCommentAddedEvent { get; set; }

		public Uri TicketUrl { get; set; }

		/// <summary>
		/// Receiver of the public-comment template; set per watcher while the comment, articles and
		/// attachments stay the same.
		/// </summary>
		public User Watcher { get; set; }
	}
}
