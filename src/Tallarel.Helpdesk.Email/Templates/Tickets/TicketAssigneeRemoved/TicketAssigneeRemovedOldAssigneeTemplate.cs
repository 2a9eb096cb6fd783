/*
 * Sends the assignee-removed notice to the previous assignee. Receiver takes OldAssignee from the
 * input data, and EmailStamp builds an outgoing ticket stamp from that receiver, the message id
 * and the assignee-changed event.
 */
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.Helpdesk.Email.TemplateProcessors;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketAssigneeRemoved
{
	public class TicketAssigneeRemovedOldAssigneeTemplate : ATicketTemplate<TicketAssigneeRemovedTemplateData>
	{
		public TicketAssigneeRemovedOldAssigneeTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator)
			: base(emailDbContext, messageIdGenerator)
		{
		}

		/// <summary>
		/// Built anew on every read, so it reflects Receiver and MessageId as they are at that
		/// moment.
		/// </summary>
		protected override EmailStamp EmailStamp =>
			new TicketEmailStamp(EmailStampDirection.Outgoing, null, Receiver, MessageId, Input.TicketAssigneeChangedEvent);

		protected override User Receiver => Input.OldAssignee;
	}
}
