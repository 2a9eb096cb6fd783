/*
 * Command carrying a ticket id, a current position order and a new position order. Only the new
 * order is read from JSON. The other two are skipped by the serializer and set afterwards.
 */
using Tallarel.Core.Domain;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.HelpDesk.Domain.Command.Tickets.Approval
{
    public class SwapApproverOrdersCommand : ICommand
    {
        [JsonIgnore]
        public Guid TicketId { get; set; }

        [JsonIgnore]
        public int PositionOrder { get; set; }

        [Required]
        public int NewPositionOrder { get; set; }
    }
}
