/*
 * Command adding an approver to a ticket by user id. The ticket id is skipped by the JSON
 * serializer, so it keeps its default unless set after deserialization.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.Core.Domain;
using Newtonsoft.Json;

namespace Tallarel.HelpDesk.Domain.Command.Tickets.Approval
{
    public class AddTicketApproverCommand : ICommand
    {
        [JsonIgnore]
        public Guid TicketId { get; set; }

        [Required]
        public int UserId { get; set; }
    }
}
