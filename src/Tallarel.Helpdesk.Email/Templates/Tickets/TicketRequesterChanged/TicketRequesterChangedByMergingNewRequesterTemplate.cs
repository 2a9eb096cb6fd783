/*
 * Sends the requester-changed notice produced by merging to the new requester. It uses the same
 * data class and the same receiver as the non-merging new-requester template, and stamps the
 * requester-changed event.
 */
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.Helpdesk.Email.TemplateProcessors;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketRequesterChanged
{
	public class TicketRequesterChangedByMergingNewRequesterTemplate : ATicketTemplate<TicketRequesterChangedTemplateData>
	{
		public TicketRequesterChangedByMergingNewRequesterTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator)
			: base(emailDbContext, messageIdGenerator)
		{
		}

		/// <summary>
		/// Built anew on each read from the current Receiver and MessageId.
		/// </summary>
		protected override EmailStamp EmailStamp =>
			new TicketEmailStamp(EmailStampDirection.Outgoing, null, Receiver, MessageId, Input.TicketRequesterChangedEvent);

		protected override User Receiver => Input.NewRequester;
	}
}
