/*
 * Sends the requester-changed notice to the new requester. Receiver reads NewRequester from the
 * shared requester data, and EmailStamp records an outgoing stamp with the message id and the
 * requester-changed event.
 */
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.Helpdesk.Email.TemplateProcessors;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketRequesterChanged
{
	public class TicketRequesterChangedNewRequesterTemplate : ATicketTemplate<TicketRequesterChangedTemplateData>
	{
		public TicketRequesterChangedNewRequesterTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator)
			: base(emailDbContext, messageIdGenerator)
		{
		}

		/// <summary>
		/// Built anew on every read from the current Receiver.
		/// </summary>
		protected override EmailStamp EmailStamp =>
			new TicketEmailStamp(EmailStampDirection.Outgoing, null, Receiver, MessageId, Input.TicketRequesterChangedEvent);

		protected override User Receiver => Input.NewRequester;
	}
}
