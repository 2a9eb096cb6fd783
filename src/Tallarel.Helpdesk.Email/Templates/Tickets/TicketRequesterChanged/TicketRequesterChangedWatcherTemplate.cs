/*
 * Sends the requester-changed notice to the watcher in the input data. Its stamp ties that watcher
 * and the message id to the requester-changed event. In the shown code, it matches the merging
 * watcher template.
 */
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Users.TicketWatchers;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.Helpdesk.Email.TemplateProcessors;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketRequesterChanged
{
	public class TicketRequesterChangedWatcherTemplate : ATicketTemplate<TicketRequesterChangedTemplateData>
	{
		public TicketRequesterChangedWatcherTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator)
			: base(emailDbContext, messageIdGenerator)
		{
		}

		/// <summary>
		/// Built anew on every read, and it reads Receiver, so the stamp follows the current
		/// watcher.
		/// </summary>
		protected override EmailStamp EmailStamp =>
			new TicketEmailStamp(EmailStampDirection.Outgoing, null, Receiver, MessageId, Input.TicketRequesterChangedEvent);

		protected override User Receiver => Input.Watcher;
	}
}
