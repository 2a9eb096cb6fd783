/*
 * Holds the input shared by the requester-changed templates, both merging and non-merging. Each
 * template takes its receiver from NewRequester, OldRequester or Watcher, and all of them stamp
 * with TicketRequesterChangedEvent.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Settings;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Users.TicketWatchers;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketRequesterChanged
{
	/// <summary>
	/// Template data for TicketRequesterChanged event.
	/// </summary>
	public class TicketRequesterChangedTemplateData : ATicketTemplateData
	{
		/// <summary>
		/// Recipient of both new-requester templates.
		/// </summary>
		public User NewRequester { get; set; }

		/// <summary>
		/// Recipient of the old-requester template.
		/// </summary>
		public User OldRequester { get; set; }

		public User OriginUser { get; set; }

		public TicketRequesterChangedEvent TicketRequesterChangedEvent { get; set; }

		public Uri TicketUrl { get; set; }

		/// <summary>
		/// Recipient of both watcher templates; one watcher per instance.
		/// </summary>
		public User Watcher { get; set; }
	}
}
