/*
 * Sends the internal-comment notice to the watcher in the input data. Its stamp links that
 * receiver and the message id to TicketCommentAddedEvent. Unlike the public-comment watcher
 * template, it does not override Attachments.
 */
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Settings;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Users.TicketWatchers;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.Helpdesk.Email.TemplateProcessors;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketCommentAdded
{
	public class TicketInternalCommentAddedWatcherTemplate : ATicketTemplate<TicketInternalCommentAddedTemplateData>
	{
		public TicketInternalCommentAddedWatcherTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator)
			: base(emailDbContext, messageIdGenerator)
		{
		}

		/// <summary>
		/// Re-created on every read from the current Receiver and MessageId.
		/// </summary>
		protected override EmailStamp EmailStamp =>
			new TicketEmailStamp(EmailStampDirection.Outgoing, null, Receiver, MessageId, Input.TicketCommentAddedEvent);

		protected override User Receiver => Input.Watcher;
	}
}
