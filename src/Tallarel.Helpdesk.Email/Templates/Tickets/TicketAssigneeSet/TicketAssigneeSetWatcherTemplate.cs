/*
 * Sends the assignee-set notice to the watcher in the input data. It shares its data class with
 * the new-assignee template, and the only difference is which user becomes the receiver.
 */
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Settings;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Users.TicketWatchers;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.Helpdesk.Email.TemplateProcessors;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketAssigneeSet
{
	public class TicketAssigneeSetWatcherTemplate : ATicketTemplate<TicketAssigneeSetTemplateData>
	{
		public TicketAssigneeSetWatcherTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator)
			: base(emailDbContext, messageIdGenerator)
		{
		}

		/// <summary>
		/// Built anew on each read, and it reads Receiver, so the stamp follows the watcher held in
		/// the input.
		/// </summary>
		protected override EmailStamp EmailStamp =>
			new TicketEmailStamp(EmailStampDirection.Outgoing, null, Receiver, MessageId, Input.TicketAssigneeChangedEvent);

		protected override User Receiver => Input.Watcher;
	}
}
