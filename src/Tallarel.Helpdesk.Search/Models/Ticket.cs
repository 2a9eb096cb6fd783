/*
 * A flat search document for a ticket. The display id, status and device id are stored as strings,
 * and the related entities are reduced to their ids. Equality depends only on Id.
 */
using System;

namespace Tallarel.Helpdesk.Search.Models
{
    public class Ticket : IEquatable<Ticket>
    {
        public Guid Id { get; set; }
        public string DisplayId { get; set; }
        public string Subject { get; set; }
        public string Description { get; set; }
        public string Status { get; set; }
        public Guid PriorityId { get; set; }
        public Guid CategoryId { get; set; }
        public int RequesterId { get; set; }
        public int? AssigneeId { get; set; }
        public string RelatedDeviceId { get; set; }

        public Ticket()
        {
        }

        public Ticket(DomainModel.Tickets.Ticket ticket)
        {
            Id = ticket.Id;
            // DisplayId is turned into a string, so it is indexed and matched as text rather than
            // as a number.
            DisplayId = ticket.DisplayId.ToString();
            Subject = ticket.Subject;
            Description = ticket.Description;
            Status = ticket.Status.ToString();
            PriorityId = ticket.Priority.Id;
            CategoryId = ticket.Category.Id;
            RequesterId = ticket.Requester.Id;
            // Assignee and RelatedDevice are optional and leave their fields null when absent.
            // Priority, Category and Requester are dereferenced directly, so each of them must be
            // present.
            AssigneeId = ticket.Assignee?.Id;
            RelatedDeviceId = ticket.RelatedDevice?.Id.ToString();
        }

        /// <summary>
        /// Two instances with the same Id are equal even if every other field differs, and
        /// comparing with null gives false.
        /// </summary>
        public bool Equals(Ticket other)
        {
            return other != null && other.Id == Id;
        }
    }
}
