/*
 * Sends the public-comment notice to the watcher in the input data. Its email is stamped with the
 * comment-added event, and any image attachments in the input are added as inline parts. Non-image
 * attachments are left out of the mail parts.
 */
using System.Linq;
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Settings;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Users.TicketWatchers;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.Helpdesk.Email.TemplateProcessors;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketCommentAdded
{
	public class TicketPublicCommentAddedWatcherTemplate : ATicketTemplate<TicketPublicCommentAddedTemplateData>
	{
		public TicketPublicCommentAddedWatcherTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator)
			: base(emailDbContext, messageIdGenerator)
		{
		}

		/// <summary>
		/// A null Attachments array is treated as empty. Only entries flagged IsImage are kept, and
		/// each becomes an inline MailAttachment that carries its base64 content, content type,
		/// content id and file name. For example, three attachments with two images give two inline
		/// parts. A fresh array is built on every read.
		/// </summary>
		protected override MailAttachment[] Attachments =>
			(Input.Attachments ?? Enumerable.Empty<TicketAttachmentTemplateData>())
				.Where(a => a.IsImage)
				.Select(atd => new MailAttachment
				{
					Content = atd.ImageContentBase64,
					ContentType = atd.ContentType,
					ContentId = atd.ContentId,
					Filename = atd.FileName,
					ContentDisposition = ContentDisposition.Inline
				})
				.ToArray();

		/// <summary>
		/// Built anew on each read, so it names the current Receiver.
		/// </summary>
		protected override EmailStamp EmailStamp =>
			new TicketEmailStamp(EmailStampDirection.Outgoing, null, Receiver, MessageId, Input.TicketCommentAddedEvent);

		protected override User Receiver => Input.Watcher;
	}
}
