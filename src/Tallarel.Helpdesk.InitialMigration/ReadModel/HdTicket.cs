/*
 * Carries one legacy ticket row: requester and responsible user ids, status, optional category and
 * priority, timing fields, read flags and an email flag.
 */
using System;

namespace Tallarel.Helpdesk.InitialMigration.ReadModel
{
    public class HdTicket
    {
        public int? CategoryId { get; set; }

        public DateTime DateAdded { get; set; }

        public DateTime? DateModified { get; set; }

        public bool Deleted { get; set; }

        public string Description { get; set; }

        public DateTime? Finish { get; set; }

        /// <summary>
        /// TicketMappings uses this as the key for both the created ticket and the stored message
        /// id.
        /// </summary>
        public int HdTicketId { get; set; }

        /// <summary>
        /// TicketMappings.AddMapping stores this unchanged. If it is null, MapTicketMessageId later
        /// returns null.
        /// </summary>
        public string MessageId { get; set; }

        public int NodeId { get; set; }

        public int? PriorityId { get; set; }

        public int RequesterHdUserId { get; set; }

        public bool? RequesterRead { get; set; }

        public int ResponsibleHdUserId { get; set; }

        public bool? ResponsibleRead { get; set; }

        public bool SendEmail { get; set; }

        public DateTime? Start { get; set; }

        public HdTicketStatusEnum Status { get; set; }

        public string Topic { get; set; }

        public int? WorkTime { get; set; }
    }
}
