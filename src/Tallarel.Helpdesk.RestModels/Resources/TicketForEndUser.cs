/*
 * End-user view of a ticket, derived from the empty Ticket base, with string and integer ids,
 * status, category, subject, description, requester and creator user ids, attachments and an
 * updated-since-last-read flag. StartDate and AssigneeId are nullable and may be left null, while
 * CreationDate and LastUpdateDate, being plain DateTime, always hold a value.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.RestModels.Resources.Files;

namespace Tallarel.Helpdesk.RestModels.Resources
{
	public class TicketForEndUser: Ticket
	{
		public string Id { get; set; }
		public int DisplayId { get; set; }
		public string Status { get; set; }
        public string CategoryId { get; set; }
		public DateTime CreationDate { get; set; }
		public DateTime? StartDate { get; set; }
		public DateTime LastUpdateDate { get; set; }
		public string Subject { get; set; }
		public string Description { get; set; }
		public int RequesterId { get; set; }
		public int CreatorUserId { get; set; }
		public int? AssigneeId { get; set; }
		public List<File> Attachments { get; set; }
        public bool UpdatedSinceLastRead { get; set; }
	}
}
