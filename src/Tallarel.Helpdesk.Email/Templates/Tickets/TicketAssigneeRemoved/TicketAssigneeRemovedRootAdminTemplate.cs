/*
 * Sends the assignee-removed notice to the user held in SuperAdmin. The outgoing stamp pairs that
 * receiver with the message id and the same assignee-changed event the other assignee-removed
 * templates use.
 */
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.Helpdesk.Email.TemplateProcessors;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketAssigneeRemoved
{
	public class TicketAssigneeRemovedRootAdminTemplate : ATicketTemplate<TicketAssigneeRemovedTemplateData>
	{
		public TicketAssigneeRemovedRootAdminTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator)
			: base(emailDbContext, messageIdGenerator)
		{
		}

		/// <summary>
		/// Built anew on every read, so a different SuperAdmin in the input changes the stamped
		/// receiver too.
		/// </summary>
		protected override EmailStamp EmailStamp =>
			new TicketEmailStamp(EmailStampDirection.Outgoing, null, Receiver, MessageId, Input.TicketAssigneeChangedEvent);

		protected override User Receiver => Input.SuperAdmin;
	}
}
