/*
 * Sends the subject-changed-by-user notice to the watcher in the input data. It stamps the
 * outgoing email with that watcher, the message id and TicketSubjectChangedEvent.
 */
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Settings;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Users.TicketWatchers;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.Helpdesk.Email.TemplateProcessors;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketSubjectChanged
{
	public class TicketSubjectChangedByUserWatcherTemplate : ATicketTemplate<TicketSubjectChangedByUserTemplateData>
	{
		public TicketSubjectChangedByUserWatcherTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator)
			: base(emailDbContext, messageIdGenerator)
		{
		}

		/// <summary>
		/// Built anew on every read, so a change to Input.Watcher changes both the receiver and the
		/// stamp.
		/// </summary>
		protected override EmailStamp EmailStamp =>
			new TicketEmailStamp(EmailStampDirection.Outgoing, null, Receiver, MessageId, Input.TicketSubjectChangedEvent);

		protected override User Receiver => Input.Watcher;
	}
}
