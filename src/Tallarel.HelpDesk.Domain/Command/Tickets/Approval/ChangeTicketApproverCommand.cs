/*
 * Command naming a new user for one approval position on a ticket. Only the user id is read from
 * JSON. The ticket id and position order are skipped by the serializer and must be filled in
 * afterwards.
 */
using Tallarel.Core.Domain;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.HelpDesk.Domain.Command.Tickets.Approval
{
    public class ChangeTicketApproverCommand : ICommand
    {
        [JsonIgnore]
        public Guid TicketId { get; set; }

        [JsonIgnore]
        public int PositionOrder { get; set; }

        [Required]
        public int UserId { get; set; }
    }
}
