/*
 * Sends the priority-changed-by-automation notice to the watcher in the input data. Its stamp ties
 * that watcher and the message id to TicketPriorityChangedEvent, and the by-user watcher template
 * stamps the same event type.
 */
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Settings;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Users.TicketWatchers;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.Helpdesk.Email.TemplateProcessors;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketPriorityChanged
{
	public class TicketPriorityChangedByAutomationWatcherTemplate : ATicketTemplate<TicketPriorityChangedByAutomationTemplateData>
	{
		public TicketPriorityChangedByAutomationWatcherTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator)
			: base(emailDbContext, messageIdGenerator)
		{
		}

		/// <summary>
		/// Built anew on every read, and it reads Receiver, so the stamp follows the watcher
		/// currently set in the input.
		/// </summary>
		protected override EmailStamp EmailStamp =>
			new TicketEmailStamp(EmailStampDirection.Outgoing, null, Receiver, MessageId, Input.TicketPriorityChangedEvent);

		protected override User Receiver => Input.Watcher;
	}
}
