/*
 * Sends the category-changed-by-automation notice to the watcher in the input data. Its stamp ties
 * that watcher and the message id to TicketCategoryChangedEvent, rather than to an assignee event
 * as the assignment templates do.
 */
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Settings;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Users.TicketWatchers;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.Helpdesk.Email.TemplateProcessors;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketCategoryChanged
{
	public class TicketCategoryChangedByAutomationWatcherTemplate : ATicketTemplate<TicketCategoryChangedByAutomationTemplateData>
	{
		public TicketCategoryChangedByAutomationWatcherTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator)
			: base(emailDbContext, messageIdGenerator)
		{
		}

		/// <summary>
		/// Built anew on every read, and it reads Receiver, so it follows the watcher currently in
		/// the input.
		/// </summary>
		protected override EmailStamp EmailStamp =>
			new TicketEmailStamp(EmailStampDirection.Outgoing, null, Receiver, MessageId, Input.TicketCategoryChangedEvent);

		protected override User Receiver => Input.Watcher;
	}
}
