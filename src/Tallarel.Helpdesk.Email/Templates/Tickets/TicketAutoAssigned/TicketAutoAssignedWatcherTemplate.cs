/*
 * Sends the auto-assignment notice to the watcher in the input data. The stamp is built from that
 * watcher, the message id and the same assignee-changed event the assignee template uses.
 */
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.Helpdesk.Email.TemplateProcessors;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketAutoAssigned
{
	public class TicketAutoAssignedWatcherTemplate : ATicketTemplate<TicketAutoAssignedTemplateData>
	{
		public TicketAutoAssignedWatcherTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator)
			: base(emailDbContext, messageIdGenerator)
		{
		}

		/// <summary>
		/// Re-created on each read, so it always names the current Receiver.
		/// </summary>
		protected override EmailStamp EmailStamp =>
			new TicketEmailStamp(EmailStampDirection.Outgoing, null, Receiver, MessageId, Input.TicketAssigneeChangedEvent);

		protected override User Receiver => Input.Watcher;
	}
}
