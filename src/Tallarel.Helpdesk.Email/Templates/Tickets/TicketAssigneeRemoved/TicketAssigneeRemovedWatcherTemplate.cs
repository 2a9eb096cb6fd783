/*
 * Sends the assignee-removed notice to the watcher named in the input data. The stamp is built
 * from that receiver, the message id and the assignee-changed event.
 */
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.Helpdesk.Email.TemplateProcessors;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketAssigneeRemoved
{
	public class TicketAssigneeRemovedWatcherTemplate : ATicketTemplate<TicketAssigneeRemovedTemplateData>
	{
		public TicketAssigneeRemovedWatcherTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator)
			: base(emailDbContext, messageIdGenerator)
		{
		}

		/// <summary>
		/// Re-created on every read; Receiver is evaluated inside it, so the stamp and the
		/// recipient always name the same user.
		/// </summary>
		protected override EmailStamp EmailStamp =>
			new TicketEmailStamp(EmailStampDirection.Outgoing, null, Receiver, MessageId, Input.TicketAssigneeChangedEvent);

		protected override User Receiver => Input.Watcher;
	}
}
