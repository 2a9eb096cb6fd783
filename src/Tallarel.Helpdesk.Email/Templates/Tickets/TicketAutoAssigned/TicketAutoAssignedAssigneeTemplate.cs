/*
 * Sends the auto-assignment notice to the user the ticket was assigned to. Receiver reads
 * Assignee, and the outgoing stamp carries that receiver, the message id and the assignee-changed
 * event.
 */
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.Helpdesk.Email.TemplateProcessors;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketAutoAssigned
{
	public class TicketAutoAssignedAssigneeTemplate : ATicketTemplate<TicketAutoAssignedTemplateData>
	{
		public TicketAutoAssignedAssigneeTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator)
			: base(emailDbContext, messageIdGenerator)
		{
		}

		/// <summary>
		/// Re-created on each read from the current Receiver and MessageId.
		/// </summary>
		protected override EmailStamp EmailStamp =>
			new TicketEmailStamp(EmailStampDirection.Outgoing, null, Receiver, MessageId, Input.TicketAssigneeChangedEvent);

		protected override User Receiver => Input.Assignee;
	}
}
