/*
 * Sends the requester-changed-by-merging notice to the watcher in the input data. Its stamp links
 * that watcher and the message id to TicketRequesterChangedEvent from the shared requester data.
 */
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Users.TicketWatchers;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.Helpdesk.Email.TemplateProcessors;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketRequesterChanged
{
	public class TicketRequesterChangedByMergingWatcherTemplate : ATicketTemplate<TicketRequesterChangedTemplateData>
	{
		public TicketRequesterChangedByMergingWatcherTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator)
			: base(emailDbContext, messageIdGenerator)
		{
		}

		/// <summary>
		/// Re-created on each read, and it reads Receiver, so the stamp always names the watcher
		/// currently in the input.
		/// </summary>
		protected override EmailStamp EmailStamp =>
			new TicketEmailStamp(EmailStampDirection.Outgoing, null, Receiver, MessageId, Input.TicketRequesterChangedEvent);

		protected override User Receiver => Input.Watcher;
	}
}
