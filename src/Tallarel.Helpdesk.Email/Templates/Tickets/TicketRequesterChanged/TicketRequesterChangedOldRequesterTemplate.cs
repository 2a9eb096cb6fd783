/*
 * Sends the requester-changed notice to the previous requester. Receiver reads OldRequester, and
 * the outgoing stamp pairs that user and the message id with the requester-changed event.
 */
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.Helpdesk.Email.TemplateProcessors;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketRequesterChanged
{
	public class TicketRequesterChangedOldRequesterTemplate : ATicketTemplate<TicketRequesterChangedTemplateData>
	{
		public TicketRequesterChangedOldRequesterTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator)
			: base(emailDbContext, messageIdGenerator)
		{
		}

		/// <summary>
		/// Re-created on every read, so it names whoever OldRequester holds at that time.
		/// </summary>
		protected override EmailStamp EmailStamp =>
			new TicketEmailStamp(EmailStampDirection.Outgoing, null, Receiver, MessageId, Input.TicketRequesterChangedEvent);

		protected override User Receiver => Input.OldRequester;
	}
}
