/*
 * Maps a Ticket's approval state to REST DTOs. TicketApprovalPathDto carries the decision result
 * and the path type, and the subclass adds the ticket's approvers as positions. Both mappers
 * return null when the ticket has no decision result.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Tallarel.Core.Domain.Mapping;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;

namespace Tallarel.HelpDesk.Domain.Model.Tickets.Approval.Rest
{
    public class TicketApprovalPathDto
    {
        [Required(AllowEmptyStrings = false)]
        public ApprovalResultType DecisionResult { get; set; }
        
        [Required(AllowEmptyStrings = false)]
        public ApprovalPathTypeEnum Type { get; set; }
    }
    public class TicketApprovalPathDtoWithPosition: TicketApprovalPathDto
    {
        [Required(AllowEmptyStrings = false)]
        public TicketApprovalPositionDto[] Positions { get; set; }
    }

    /// <summary>
    /// Order here is the approver's stored Order, not a 0-based index as in template position
    /// mapping.
    /// </summary>
    public class TicketApprovalPositionDto
    {
        [Required]
        public int Order { get; set; }
        
        [Required(AllowEmptyStrings = false)]
        public ApprovalResultType Result { get; set; }

        public User? User { get; set; }

        [Required(AllowEmptyStrings = false)]
        public Command.Tickets.Approval.Template.ApprovalTemplatePositionDtoMode Mode { get; set; }

        [Required(AllowEmptyStrings = false)]
        public string Hint { get; set; }

    }
    
    
    public static class TicketApprovalPathDtoExtensions
    {
        /// <summary>
        /// Returns null for a null ticket or one without a decision result; otherwise fills rest,
        /// or a new T.
        /// </summary>
        public static T? ToApprovalPathRest<T>(this Ticket item, T? rest = null) where T : TicketApprovalPathDto,new()
        {
            if (item?.ApprovalDecisionResult is null)
                return default(T);
            
            rest = rest ?? new T();

            rest.DecisionResult = item.ApprovalDecisionResult.Value;
            // Nullable Value throws InvalidOperationException when ApprovalPathType is null, even
            // if a decision result exists.
            rest.Type = item.ApprovalPathType!.Value;
            return rest;
        }
        
        public static TicketApprovalPathDtoWithPosition? ToApprovalPathRestWithPositions(this Ticket item)
        {
            // Repeats the guard so approvers are not mapped for a ticket that would produce null
            // anyway.
            if (item?.ApprovalDecisionResult is null)
                return null;
                
            return item.ToApprovalPathRest(new TicketApprovalPathDtoWithPosition()
            {
                Positions = item.Approvers.Select(a => new TicketApprovalPositionDto()
                {
                    Order = a.Order,
                    Result = a.Result,
                    User = a.User?.ToRest(),
                    Mode = ((ApprovalTemplatePositionBase)a).EmptyUserType.ToRest(),
                    Hint = a.Hint,
                }).OrderBy(p=>p.Order).ToArray()
            });
        }
    }
}
