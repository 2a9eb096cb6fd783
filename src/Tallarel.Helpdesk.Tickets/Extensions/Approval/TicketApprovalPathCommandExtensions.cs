/*
 * Turns approval-path input into a ticket's approver positions, either from an edit command or
 * from an approval template. For a command, the public ToEntity updates the path type and default
 * decision. The private ToEntity then rebuilds the positions by comparing them with the caller's
 * snapshot of the previous ones, appending matching entries to two caller-owned lists of ticket
 * events and domain events. For a template, ToApprovalPath copies the template positions and fills
 * in approvers chosen at creation, throwing when they conflict with the template. Validate checks
 * command positions for duplicate users and size; ToEntity does not call it itself.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.HelpDesk.Domain.Command.Tickets;
using Tallarel.HelpDesk.Domain.Command.Tickets.Approval;
using Tallarel.HelpDesk.Domain.Interface.Users;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Tickets.Extensions.Approval
{
    public static class TicketApprovalPathCommandExtensions
    {
        /// <summary>
        /// Each oldPositions tuple is read as (order, approver user id or null for an empty slot,
        /// result, message-sent flag), as the snapshots below show by filling Order, ApproverId,
        /// Result and MessageHasBeenSent from them.
        /// </summary>
        public static async Task ToEntity<TCmd>(this TCmd cmd, Ticket ticket, ILocalUserContext localUserContext, 
            (int, int?, ApprovalResultType, bool)[] oldPositions, 
            Origin origin, List<TicketEvent> ticketEvents, List<TicketApprovePathEvent> domainEvents)
            where TCmd : BaseTicketCommand<AddTicketApprovalPathCommandInput>
        {
            // A missing type in the input keeps the current type; only an actual difference is
            // applied.
            if (cmd.Input.ApprovalPathType.HasValue && ticket.ApprovalPathType != cmd.Input.ApprovalPathType)
            {
                // Setting a type on a ticket that had none records no change event, since there is
                // no previous value to report.
                if (ticket.ApprovalPathType.HasValue)
                {
                    ticketEvents.Add(new ChangedApprovalTypeEvent(origin, ticket, cmd.Input.ApprovalPathType.Value, ticket.ApprovalPathType.Value));
                    domainEvents.Add(new TicketApprovePathEvent(default, TicketApprovePathEventTypeEnum.ChangedApprovalType, null, origin));
                }

                ticket.ApprovalPathType = cmd.Input.ApprovalPathType;
            }

            //DefaultVal
            if (!ticket.ApprovalDecisionResult.HasValue)
            {
                ticket.ApprovalDecisionResult = ApprovalResultType.Pending;
            }

            // Approvers is replaced with the rebuilt array; a null position list yields an empty
            // one.
            ticket.Approvers = await ToEntity(cmd.Input.Positions, ticket, localUserContext, oldPositions, origin, ticketEvents, domainEvents);
        }

        private static async Task<TicketApprovalPathPosition[]> ToEntity(this AddTicketApprovalPathCommandPosition[] positions,
            Ticket ticket, ILocalUserContext localUserContext, (int, int?, ApprovalResultType, bool)[] oldPositionsArr, Origin origin,
            List<TicketEvent> ticketEvents, List<TicketApprovePathEvent> domainEvents)
        {
            if (positions == null)
            {
                return new TicketApprovalPathPosition[0];
            }

            // Copied to a list because matched entries are removed during the walk, leaving the
            // caller's array untouched.
            var oldPositions = oldPositionsArr.ToList();
            var result = new TicketApprovalPathPosition[positions.Length];
            // idx is the new order; oldPosIdx is a cursor into the old list that advances only
            // when a new position is paired with the old entry at the cursor.
            var idx = 0; var oldPosIdx = 0;
            // Limits order-changed events to one per rebuild.
            bool changeOrderEvent = false;

            foreach (var newPos in positions)
            {
                (int, int?, ApprovalResultType, bool)? orderPos = null;
                if (oldPosIdx < oldPositions.Count)
                {
                    orderPos = oldPositions[oldPosIdx];
                }
                (int, int?, ApprovalResultType, bool)? userPos = null;
                // A user already on the old path is found anywhere in the remaining list, not only
                // at the same position; empty new slots never match.
                var userPosIdx = oldPositions.FindIndex(x => x.Item2.HasValue && newPos.UserId.HasValue && newPos.UserId == x.Item2);
                if (userPosIdx >= 0)
                {
                    userPos = oldPositions[userPosIdx];
                }
                // A user who was already an approver keeps their result and message-sent flag;
                // everyone else starts pending with no message sent.
                var newPosVal = new TicketApprovalPathPosition
                {
                    Ticket = ticket,
                    Order = idx,
                    EmptyUserType = !newPos.UserId.HasValue ? (PositionEmptyUserTypeEnum?) PositionEmptyUserTypeEnum.Support : null,
                    User = newPos.UserId.HasValue ? await localUserContext.GetUser(newPos.UserId.Value) : null,
                    MessageHasBeenSent = userPos?.Item4 ?? false,
                    Result = userPos?.Item3 ?? ApprovalResultType.Pending,
                    Hint = newPos.Hint
                };
                result[idx++] = newPosVal;
                
                // An addition is recorded when the old list is exhausted, or when an empty old
                // slot meets a user who was not on the path before; the cursor stays put, so that
                // empty slot is compared again with the next new position.
                if (!orderPos.HasValue || (orderPos.Value.Item2 == null && newPos.UserId != null && !userPos.HasValue)) //new
                {
                    ticketEvents.Add(new TicketApproverAddedEvent(origin, ticket,
                       newPosVal.User));
                    domainEvents.Add(new TicketApprovePathEvent(default, TicketApprovePathEventTypeEnum.TicketApproverAdded, null, origin) {NewPosition = new TicketApprovePathEventPositionSnapshot
                    {
                        ApproverId = newPos.UserId, MessageHasBeenSent = newPosVal.MessageHasBeenSent, Order = newPosVal.Order, Result = newPosVal.Result
                    }});
                }
                else if ((orderPos.Value.Item2 == null && newPos.UserId != null) || (orderPos.Value.Item2 != null && newPos.UserId == null) || (orderPos.Value.Item2 != null && newPos.UserId != null && orderPos.Value.Item2 != newPos.UserId))
                {
                    // Reached when the occupant at the cursor differs, including empty versus
                    // filled. If the new user was elsewhere on the old path this is a move: the
                    // old entry is dropped so it is not reported as removed later, and the cursor
                    // stays. Example: old [A,B,C], new [B,A,C]: B removes old B, then A and C pair
                    // at the cursor, giving one order-changed event and no removals.
                    if (newPos.UserId != null && userPos.HasValue)
                    {
                        oldPositions.RemoveAt(userPosIdx);
                        // Keeps the cursor on the same entry after the list shrinks. Example: old
                        // [A,B], new [C,A]: C replaces A (cursor 1), then A is found at 0 and
                        // removed, the cursor drops to 0 on B, and B is later reported as removed.
                        if (userPosIdx < oldPosIdx) oldPosIdx--;
                        // After the first move, later moves still drop their old entry but add no
                        // events.
                        if(changeOrderEvent) continue;
                        ticketEvents.Add(new TicketApproverOrderChangedEvent(origin, ticket));
                        domainEvents.Add(new TicketApprovePathEvent(default, TicketApprovePathEventTypeEnum.TicketApproverOrderChanged, null, origin) {NewPosition = new TicketApprovePathEventPositionSnapshot
                        {
                            ApproverId = newPos.UserId.Value, MessageHasBeenSent = newPosVal.MessageHasBeenSent, Order = newPosVal.Order, Result = newPosVal.Result
                        }});
                        changeOrderEvent = true;
                        continue;
                    }
                    // Otherwise the slot's occupant was replaced: both snapshots are recorded and
                    // the cursor advances, consuming the old entry.
                    ticketEvents.Add(new TicketApproverChangedEvent(origin, ticket, newPosVal.User,
                        orderPos.Value.Item2.HasValue ? await localUserContext.GetUser(orderPos.Value.Item2.Value) : null));
                    domainEvents.Add(new TicketApprovePathEvent(default, TicketApprovePathEventTypeEnum.TicketApproverChanged, null, origin) {OldPosition = new TicketApprovePathEventPositionSnapshot
                    {
                        ApproverId = orderPos.Value.Item2, MessageHasBeenSent = orderPos.Value.Item4, Order = orderPos.Value.Item1, Result = orderPos.Value.Item3
                    }, NewPosition = new TicketApprovePathEventPositionSnapshot
                    {
                        ApproverId = newPos.UserId, MessageHasBeenSent = newPosVal.MessageHasBeenSent, Order = newPosVal.Order, Result = newPosVal.Result
                    }});
                    oldPosIdx++;
                }
                else
                {
                    // Same user, or both slots empty: nothing to report.
                    oldPosIdx++;
                }

            }
            // Old entries left at or past the cursor had no counterpart; only those with a user
            // get removal events, and empty slots vanish silently.
            while(oldPosIdx < oldPositions.Count)
            {
                var oldPosition = oldPositions[oldPosIdx];
                if(oldPosition.Item2.HasValue)
                {
                    ticketEvents.Add(new TicketApproverRemovedEvent(origin, ticket,
                        await localUserContext.GetUser(oldPosition.Item2.Value)));
                    domainEvents.Add(new TicketApprovePathEvent(default, TicketApprovePathEventTypeEnum.TicketApproverRemoved, null, origin) {OldPosition = new TicketApprovePathEventPositionSnapshot
                    {
                        ApproverId = oldPosition.Item2.Value, MessageHasBeenSent = oldPosition.Item4, Order = oldPosition.Item1, Result = oldPosition.Item3
                    }});
                }
                oldPosIdx++;
            }
            
            return result;
        }

        /// <summary>
        /// chosenApprovers pairs a template position's Order with the user picked for it; the path
        /// type is always overwritten from the template.
        /// </summary>
        public static void ToApprovalPath(this ApprovalTemplate tmpl, Ticket ticket, (int, User)[] chosenApprovers = null) {
            ticket.ApprovalPathType = tmpl.ApprovalPathType;
            if (!ticket.ApprovalDecisionResult.HasValue) {
                ticket.ApprovalDecisionResult = ApprovalResultType.Pending;
            }
            ticket.Approvers = tmpl.Positions.ToApprovalPath(ticket, chosenApprovers);

        }
        
        private static TicketApprovalPathPosition[] ToApprovalPath(this ICollection<ApprovalTemplatePosition> positions, Ticket ticket, (int, User)[] chosenApprovers) {
            if (positions == null)
            {
                return new TicketApprovalPathPosition[0];
            }
            var newApprovers = new List<TicketApprovalPathPosition>(positions.Count);
            var idx = 0;
            var matchedChosenApproversCount = 0;
            foreach (var templatePosition in positions) {
                var user = templatePosition.User;
                
                if (chosenApprovers != null) {
                    // FirstOrDefault yields (0, null) when no entry has this order, so that pair
                    // is read as no match.
                    var (order, customizedSpecifiedApprover) = chosenApprovers.FirstOrDefault(u => u.Item1 == templatePosition.Order);
                    if (order != 0 || customizedSpecifiedApprover != null) {
                        // A user fixed by the template cannot be overridden; a chosen user is
                        // accepted there only if it has the same id.
                        if (user != null && user.Id != customizedSpecifiedApprover.Id){
                            throw new ArgumentException<TicketApprovalPathPosition>("The approving user is mismatched with the category template.");
                        }

                        user = user ?? customizedSpecifiedApprover;
                        // Counts template positions that found a chosen entry, not distinct chosen
                        // entries.
                        matchedChosenApproversCount++;
                    }
                }

                // Positions whose empty-user type is Support must stay without a user. This
                // covers users set by the template as well as chosen ones.
                if (user != null && templatePosition.EmptyUserType == PositionEmptyUserTypeEnum.Support) {
                    throw new ArgumentException<TicketApprovalPathPosition>("The approving user cannot be specified by end user.");
                }

                // Compares against positions built so far, so a user set by the template and
                // chosen again for another position is rejected.
                if (user != null && newApprovers.Any(ta => ta.User != null && ta.User.Id == user.Id)) {
                    throw new ArgumentException<TicketApprovalPathPosition>("The approving user specified more than once: " + user.UserName);
                }

                // Order is renumbered from 0 in iteration order rather than copied from the
                // template; every position starts pending with no message sent.
                var newApprover = new TicketApprovalPathPosition { Hint = templatePosition.Hint, 
                    Ticket = ticket, Order = idx, EmptyUserType = templatePosition.EmptyUserType, User = user, MessageHasBeenSent = false, Result = ApprovalResultType.Pending };
                newApprovers.Add(newApprover);
                idx += 1;
            }
            if (matchedChosenApproversCount > TicketApprovalPathPosition.MAX_PATH_POSITION_COUNT) {
                throw new ArgumentException<ApprovalTemplate>($"Max position count is {TicketApprovalPathPosition.MAX_PATH_POSITION_COUNT}");
            }

            // Every chosen entry must match a template order. Example: chosen orders 2 and 5
            // against template orders 1, 2, 3 give one match, and 1 ≠ 2, so it throws; two entries
            // for the same order also fail here because only the first is found.
            if (chosenApprovers != null && chosenApprovers.Length != matchedChosenApproversCount) {
                throw new ArgumentException<TicketApprovalPathPosition>("The specified approving user cannot be set in the creating ticket.");
            }

            return newApprovers.ToArray();
        }
        /// <summary>
        /// Checks only the position list and completes synchronously.
        /// </summary>
        public static Task Validate(this BaseTicketCommand<AddTicketApprovalPathCommandInput> cmd)
        {
            ValidateTemplatePositions(cmd.Input.Positions);
            return Task.CompletedTask;
        }


        private static void ValidateTemplatePositions(AddTicketApprovalPathCommandPosition[] positions)
        {
            if (positions == null)
                return;

            // Empty slots are excluded, so several positions may leave the user unset.
            if (positions.Where(a => a.UserId != null).GroupBy(a => a.UserId).Any(a => a.Count() > 1))
            {
                throw new ArgumentException<ApprovalTemplate>("The specified users must be unique");
            }

            // The limit counts every position, empty ones included.
            var placedUsersCount = positions.Length;
            if (placedUsersCount > TicketApprovalPathPosition.MAX_PATH_POSITION_COUNT)
            {
                throw new ArgumentException<ApprovalTemplate>($"Max position count is {TicketApprovalPathPosition.MAX_PATH_POSITION_COUNT}");
            }
        }
    }
}
