/*
 * Builds a ticket's approval path from an approval template. Both FillTicket overloads copy the
 * template's path type, set the decision to Pending only when it has no value yet, and replace
 * ticket.Approvers with positions built by a ToApprovalPath overload. Each template position
 * resolves to a user: the requester's supervisor for auto-assign positions when one is set,
 * otherwise the template's own user. Positions without a user, or repeating a user already on the
 * path, are dropped. The overload with chosen approvers also matches them to positions by Order
 * and throws when they conflict.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Tickets;

public class TicketApprovalService : ITicketApprovalService {

    private readonly IUserService _userService;

    public TicketApprovalService(IUserService userService) {
        _userService = userService;
    }

    public void FillTicket(Ticket ticket, ApprovalTemplate template) {
        ticket.ApprovalPathType = template.ApprovalPathType;
        if (!ticket.ApprovalDecisionResult.HasValue) {
            ticket.ApprovalDecisionResult = ApprovalResultType.Pending;
        }

        ticket.Approvers = ToApprovalPath(template.Positions, ticket);
    }

    /// <summary>
    /// A null chosenApprovers becomes an empty array, so the checking build still rejects users on
    /// Support positions while its final count check passes with zero.
    /// </summary>
    public void FillTicket(Ticket ticket, ApprovalTemplate template, (int Order, int IdUser)[]? chosenApprovers) {
        (int Order, User User)[] chosenApproversArr = chosenApprovers == null 
            ? Array.Empty<(int Order, User User)>() 
            : chosenApprovers.Select(u => (u.Order, _userService.Get(u.IdUser))).ToArray();
        
        ticket.ApprovalPathType = template.ApprovalPathType;
        if (!ticket.ApprovalDecisionResult.HasValue) {
            ticket.ApprovalDecisionResult = ApprovalResultType.Pending;
        }

        ticket.Approvers = ToApprovalPath(template.Positions, ticket, chosenApproversArr);
    }

    /// <summary>
    /// Requester must be set whenever a position auto-assigns a supervisor, because it is
    /// dereferenced without a check.
    /// </summary>
    private TicketApprovalPathPosition[] ToApprovalPath(ICollection<ApprovalTemplatePosition>? positions, Ticket ticket, (int Order, User User)[] chosenApprovers) {
        if (positions == null) {
            return Array.Empty<TicketApprovalPathPosition>();
        }
        
        var result = new List<TicketApprovalPathPosition>(positions.Count);
        var currentOrder = 0;
        var approversCount = 0;
        foreach (var templatePosition in positions) {
            User? user;
            var hasTicketRequesterSupervisor = false;
            if (templatePosition.EmptyUserType == PositionEmptyUserTypeEnum.AutoAssignSupervisor) {
                var supervisorId = ticket.Requester!.IdSupervisor;
                user = supervisorId.HasValue ? _userService.Get(supervisorId.Value) : templatePosition.User;
                hasTicketRequesterSupervisor = supervisorId.HasValue;
            } else {
                user = templatePosition.User;
            }

            if (chosenApprovers != null) {
                // With no match FirstOrDefault yields the default tuple (0, null), which the next
                // test treats as no chosen approver for this position.
                var chosenApprover = chosenApprovers.FirstOrDefault(u => u.Order == templatePosition.Order);
                var (order, u) = chosenApprover;
                if (order != 0 || u != null) {
                    // When the requester's supervisor was looked up, this comparison is skipped
                    // and a non-null supervisor is kept over the chosen user; otherwise a chosen
                    // user may only repeat the template's user.
                    if (user != null && !hasTicketRequesterSupervisor && user.Id != chosenApprover.User.Id) {
                        throw new ArgumentException<TicketApprovalPathPosition>($"The approving user is mismatched with the category template.");
                    }
                    
                    user = user ?? chosenApprover.User;
                    approversCount++;
                }
            }

            // A Support position must stay empty, so any resolved or chosen user here is
            // rejected.
            if (user != null && templatePosition.EmptyUserType == PositionEmptyUserTypeEnum.Support) {
                throw new ArgumentException<TicketApprovalPathPosition>($"The approving user cannot be specified by end user.");
            }

            // Drops empty positions and repeated users, and Order counts only added positions:
            // template users A, none, A, B give A at Order 0 and B at Order 1.
            if (user == null || result.Any(ta => ta.User != null && ta.User.Id == user.Id)) {
                continue;
            }

            var position = new TicketApprovalPathPosition {
                Hint = templatePosition.Hint,
                Ticket = ticket,
                Order = currentOrder,
                EmptyUserType = templatePosition.EmptyUserType,
                User = user,
                MessageHasBeenSent = false,
                Result = ApprovalResultType.Pending
            };
            result.Add(position);
            currentOrder++;
        }

        // The limit applies after empty and duplicate positions have been dropped.
        if (result.Count > TicketApprovalPathPosition.MAX_PATH_POSITION_COUNT) {
            throw new ArgumentException<ApprovalTemplate>($"Max position count is {TicketApprovalPathPosition.MAX_PATH_POSITION_COUNT}");
        }

        // The number of positions that consumed a chosen approver must equal the number of chosen
        // approvers, otherwise the whole build throws and the ticket's approvers are left
        // unchanged.
        if (chosenApprovers != null && chosenApprovers.Length != approversCount) {
            throw new ArgumentException<TicketApprovalPathPosition>($"The specified approving user cannot be set in the creating ticket.");
        }
        return result.ToArray();
    }

    /// <summary>
    /// Same user resolution, de-duplication and Order numbering as the checking overload, without
    /// chosen approvers or the Support and count checks.
    /// </summary>
    private TicketApprovalPathPosition[] ToApprovalPath(ICollection<ApprovalTemplatePosition>? positions, Ticket ticket) {
        if (positions == null) {
            return Array.Empty<TicketApprovalPathPosition>();
        }
        
        var result = new List<TicketApprovalPathPosition>(positions.Count);
        var currentOrder = 0;
        foreach (var templatePosition in positions) {
            User? user;
            if (templatePosition.EmptyUserType == PositionEmptyUserTypeEnum.AutoAssignSupervisor) {
                var supervisorId = ticket.Requester!.IdSupervisor;
                user = supervisorId.HasValue ? _userService.Get(supervisorId.Value) : templatePosition.User;
            } else {
                user = templatePosition.User;
            }
            if (user == null || result.Any(ta => ta.User != null && ta.User.Id == user.Id)) {
                continue;
            }

            var position = new TicketApprovalPathPosition {
                Hint = templatePosition.Hint,
                Ticket = ticket,
                Order = currentOrder++,
                EmptyUserType = templatePosition.EmptyUserType,
                User = user,
                MessageHasBeenSent = false,
                Result = ApprovalResultType.Pending
            };
            result.Add(position);
        }
        return result.ToArray();
    }
}
