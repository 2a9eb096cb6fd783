/*
 * Sends the subject-changed-by-automation notice to the watcher in the input data. Its stamp ties
 * that watcher and the message id to TicketSubjectChangedEvent, and the by-user watcher template
 * stamps the same event type.
 */
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Settings;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Users.TicketWatchers;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.Helpdesk.Email.TemplateProcessors;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketSubjectChanged
{
	public class TicketSubjectChangedByAutomationWatcherTemplate : ATicketTemplate<TicketSubjectChangedByAutomationTemplateData>
	{
		public TicketSubjectChangedByAutomationWatcherTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator)
			: base(emailDbContext, messageIdGenerator)
		{
		}

		/// <summary>
		/// Re-created on every read, and it reads Receiver, so the stamp names whichever watcher
		/// the input holds at that moment.
		/// </summary>
		protected override EmailStamp EmailStamp =>
			new TicketEmailStamp(EmailStampDirection.Outgoing, null, Receiver, MessageId, Input.TicketSubjectChangedEvent);

		protected override User Receiver => Input.Watcher;
	}
}
