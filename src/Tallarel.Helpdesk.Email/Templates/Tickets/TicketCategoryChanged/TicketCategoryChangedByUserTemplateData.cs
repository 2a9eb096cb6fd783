/*
 * Carries a category change made by a user. It holds the old and new categories, the acting user
 * in OriginUser, the change event, the ticket link and one watcher. Unlike the automation variant,
 * it names a user instead of an automation.
 */
using System;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Settings;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Users.TicketWatchers;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketCategoryChanged
{
	/// <summary>
	/// Template data for TicketCategoryChangedByUser event.
	/// </summary>
	public class TicketCategoryChangedByUserTemplateData : ATicketTemplateData
	{
		public Category NewCategory { get; set; }

		public Category OldCategory { get; set; }

		public User OriginUser { get; set; }

		public TicketCategoryChangedEvent TicketCategoryChangedEvent { get; set; }

		public Uri TicketUrl { get; set; }

		/// <summary>
		/// One watcher per instance; a separate data object is needed for each watcher.
		/// </summary>
		public User Watcher { get; set; }
	}
}
