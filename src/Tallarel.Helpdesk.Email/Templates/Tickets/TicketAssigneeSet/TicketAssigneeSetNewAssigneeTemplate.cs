/*
 * Sends the assignee-set notice to the newly assigned user. Receiver reads NewAssignee from the
 * input data, and EmailStamp records an outgoing ticket stamp for that receiver with the message
 * id and the assignee-changed event.
 */
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Settings;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Users.TicketWatchers;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.Helpdesk.Email.TemplateProcessors;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketAssigneeSet
{
	public class TicketAssigneeSetNewAssigneeTemplate : ATicketTemplate<TicketAssigneeSetTemplateData>
	{
		public TicketAssigneeSetNewAssigneeTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator)
			: base(emailDbContext, messageIdGenerator)
		{
		}

		/// <summary>
		/// Built on each read from the current Receiver, so the stamped user is whoever NewAssignee
		/// holds at that time.
		/// </summary>
		protected override EmailStamp EmailStamp =>
			new TicketEmailStamp(EmailStampDirection.Outgoing, null, Receiver, MessageId, Input.TicketAssigneeChangedEvent);

		protected override User Receiver => Input.NewAssignee;
	}
}
