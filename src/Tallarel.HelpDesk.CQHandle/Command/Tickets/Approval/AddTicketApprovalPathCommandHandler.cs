/*
 * Rebuilds a ticket's approval path from a command's ordered position list and records how the new
 * path differs from the old one. RunCommand snapshots and clears the current approvers, then calls
 * FillEntity, which sets the path type, defaults the decision to Pending and uses
 * ToEntityPositions to build the new positions while filling two lists: ticket events and bus
 * events. Both lists are filled in step, one entry each per detected change. Without Override, a
 * ticket that already has a decision is rejected; with Override, the collected events are saved
 * through TicketUpdated and then sent on the event bus.
 */
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.RestModels.Approval.Template;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.HelpDesk.App.Extensions.Tickets.Approval;
using Tallarel.HelpDesk.CQHandle.Command.Tickets.Approval.Base;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Command.Tickets;
using Tallarel.HelpDesk.Domain.Command.Tickets.Approval;
using Tallarel.HelpDesk.Domain.Interface.Tickets.Approval;
using Tallarel.HelpDesk.Domain.Interface.Users;
using Tallarel.nVision.Web.Exceptions;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DomainModel = Tallarel.Helpdesk.DomainModel;

namespace Tallarel.HelpDesk.CQHandle.Command.Tickets.Approval
{
    /// <summary>
    /// Adds Add-specific input checks and a duplicate-path guard, and provides the change-tracking
    /// rebuild on top of the shared approval-path handler.
    /// </summary>
    public class AddTicketApprovalPathCommandHandler : TicketApprovalPathBaseCommandHandler<BaseTicketCommand<AddTicketApprovalPathCommandInput>>
    {
        public AddTicketApprovalPathCommandHandler(IApprovalContext approvalContext, ITicketRepository ticketRepository,
            ILocalUserContext localUserContext, IEventBus eventBus, IOriginContext originContext)
            : base(approvalContext, ticketRepository, localUserContext, eventBus, originContext)
        {
        }

        /// <summary>
        /// A null Positions array passes, and ToEntityPositions later turns it into an empty
        /// approver list.
        /// </summary>
        protected override Task Validate(BaseTicketCommand<AddTicketApprovalPathCommandInput> cmd)
        {
            var positions = cmd.Input.Positions;
            if (positions != null)
            {
                // Only positions with a UserId are grouped, so any number of empty or
                // auto-assigned positions may appear together, while two entries for the same user
                // are rejected.
                if (positions.Where(a => a.UserId.HasValue).GroupBy(a => a.UserId).Any(a => a.Count() > 1))
                {
                    throw new ArgumentException<ApprovalTemplate>("The specified users must be unique");
                }
                // The count check runs after the uniqueness check, so an input that breaks both
                // rules reports the duplicate-user error.
                if (positions.Length > DomainModel.Approvals.TicketApprovalPathPosition.MAX_PATH_POSITION_COUNT)
                {
                    throw new ArgumentException<ApprovalTemplate>(
                        string.Format("Max position count is {0}", DomainModel.Approvals.TicketApprovalPathPosition.MAX_PATH_POSITION_COUNT));
                }
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Without Override, any existing decision result, even Pending, counts as an existing path
        /// and blocks the command. With Override, the base class check decides.
        /// </summary>
        protected override void ValidateApprovalPath(DomainModel.Tickets.Ticket ticket, BaseTicketCommand<AddTicketApprovalPathCommandInput> cmd)
        {
            if (cmd.Override)
            {
                base.ValidateApprovalPath(ticket, cmd);
            }
            else if (ticket.ApprovalDecisionResult.HasValue)
            {
                throw new MethodNotAllowedException("Ticket approval path already exists!");
            }
        }

        protected override System.Guid TicketId(BaseTicketCommand<AddTicketApprovalPathCommandInput> cmd)
        {
            return cmd.TicketId;
        }

        /// <summary>
        /// Returns true whenever it completes. Failures surface as exceptions from the awaited
        /// calls.
        /// </summary>
        protected override async Task<bool> RunCommand(BaseTicketCommand<AddTicketApprovalPathCommandInput> cmd, DomainModel.Tickets.Ticket ticket)
        {
            // Starts empty so that a ticket with no approver collection is handled as having no
            // previous positions.
            var oldPositionsArr = new DomainModel.Approvals.TicketApprovalPathPosition[] { };
            if (ticket.Approvers != null)
            {
                // The old positions are copied in Order before they are removed, because
                // ToEntityPositions compares the new list against them by index.
                oldPositionsArr = ticket.Approvers.OrderBy(p => p.Order).ToArray();
                // The old rows are removed from the context and the collection is cleared, so
                // FillEntity always assigns a freshly built approver set.
                _approvalContext.TicketApprovalPathPositions.RemoveRange(ticket.Approvers);
                ticket.Approvers.Clear();
            }
            var ticketEvents = new List<DomainModel.TicketEvents.TicketEvent>();
            var domainEvents = new List<TicketApprovePathEvent>();

            // FillEntity fills ticketEvents and domainEvents in step. Each domain event still
            // carries Guid.Empty as its ticket event id at this point.
            await FillEntity(cmd, ticket, oldPositionsArr, ticketEvents, domainEvents);

            if (cmd.Override)
            {
                // The final decision is recalculated from the rebuilt approvers, and its event is
                // appended after the per-position events.
                var finalDecisionEvent = ticket.CalcFinalDecisionTicketEvent();
                if (finalDecisionEvent != null)
                {
                    ticketEvents.Add(finalDecisionEvent);
                }

                // If nothing changed and no final decision came up, TicketUpdated is not called
                // and no bus event is sent.
                if (ticketEvents.Count > 0)
                {
                    // TicketUpdated returns the id that every domain event gathered by FillEntity
                    // is then stamped with, replacing the Guid.Empty it was created with.
                    var newEventId = TicketUpdated(ticket, ticketEvents.ToArray());

                    foreach (var domainEvent in domainEvents)
                    {
                        domainEvent.TicketEventId = newEventId;
                        _eventBus.Trigger(domainEvent);
                    }

                    // The decision bus event is sent last, after the per-change events, and refers
                    // to the final decision event's own id.
                    if (finalDecisionEvent != null)
                    {
                        _eventBus.Trigger(new TicketApprovePathEvent(newEventId,
                            TicketApprovePathEventTypeEnum.MakeDecision,
                            finalDecisionEvent.Id,
                            _originContext.Origin));
                    }
                }
            }
            else
            {
                // In this branch the change events gathered by FillEntity are not used. Only a
                // path-added event and the calculated final decision event are passed to
                // TicketUpdated.
                DomainModel.TicketEvents.TicketEvent finalDecisionTicketEvent = null;
                var newEventId = TicketUpdated(ticket,
                    new DomainModel.TicketEvents.TicketEvent[]
                    {
                        new TicketApprovalPathAddedEvent(_originContext.Origin, ticket),
                        finalDecisionTicketEvent = ticket.CalcFinalDecisionTicketEvent()
                    });

                // finalDecisionTicketEvent holds the value assigned inside the array initializer
                // above, so its id (or null) matches what TicketUpdated received.
                _eventBus.Trigger(new TicketApprovePathEvent(newEventId,
                    TicketApprovePathEventTypeEnum.Added,
                    finalDecisionTicketEvent?.Id,
                    _originContext.Origin));
            }

            return true;
        }

        /// <summary>
        /// Public and generic so that any command deriving from the Add command can reuse the
        /// rebuild. The caller must already have cleared ticket.Approvers and passed the old
        /// positions sorted by Order.
        /// </summary>
        public async Task FillEntity<TCmd>(TCmd cmd,
            DomainModel.Tickets.Ticket ticket,
            DomainModel.Approvals.TicketApprovalPathPosition[] oldPositions,
            List<DomainModel.TicketEvents.TicketEvent> ticketEvents,
            List<TicketApprovePathEvent> domainEvents)
            where TCmd : BaseTicketCommand<AddTicketApprovalPathCommandInput>
        {
            // A null path type leaves the ticket's type unchanged. A change event is recorded only
            // when an existing type is replaced, not when the first type is set.
            if (cmd.Input.ApprovalPathType != null)
            {
                if (ticket.ApprovalPathType != cmd.Input.ApprovalPathType)
                {
                    if (ticket.ApprovalPathType != null)
                    {
                        ticketEvents.Add(new ChangedApprovalTypeEvent(_originContext.Origin, ticket,
                            cmd.Input.ApprovalPathType.Value, ticket.ApprovalPathType.Value));
                        domainEvents.Add(new TicketApprovePathEvent(System.Guid.Empty
                            , TicketApprovePathEventTypeEnum.ChangedApprovalType
                            , null
                            , _originContext.Origin));
                    }

                    ticket.ApprovalPathType = cmd.Input.ApprovalPathType;
                }
            }

            // An existing decision result, including one already decided, is kept. Only a missing
            // result is initialised.
            if (ticket.ApprovalDecisionResult == null)
            {
                ticket.ApprovalDecisionResult = ApprovalResultType.Pending;
            }

            // Approvers is assigned last, so the supervisor lookup and the event building in
            // ToEntityPositions see the path type already updated.
            ticket.Approvers = await ToEntityPositions(cmd.Input.Positions, ticket, oldPositions, ticketEvents, domainEvents);
        }

        /// <summary>
        /// Walks the new positions against a cursor over the old ones. Changes at the same slot
        /// become change events, a user found at a different slot becomes an order change, new
        /// slots become additions, and unmatched old slots left at the end become removals.
        /// </summary>
        private async Task<DomainModel.Approvals.TicketApprovalPathPosition[]> ToEntityPositions(AddTicketApprovalPathCommandPosition[] positions,
            DomainModel.Tickets.Ticket ticket, DomainModel.Approvals.TicketApprovalPathPosition[] oldPositionsArr, List<DomainModel.TicketEvents.TicketEvent> ticketEvents,
            List<TicketApprovePathEvent> domainEvents)
        {
            // With null positions the method returns before the trailing loop, so old approvers
            // are dropped without removal events.
            if (positions == null) return new DomainModel.Approvals.TicketApprovalPathPosition[0];


            // Tuples are used so that entries can be removed from this working list while
            // matching, without touching the entities.
            var oldPositions = oldPositionsArr.
                                Select(p => (order: p.Order, userId: p.User?.Id, result: p.Result, messageHasBeenSent: p.MessageHasBeenSent, type: p.EmptyUserType))
                                .ToList();
            var resultList = new List<DomainModel.Approvals.TicketApprovalPathPosition>(positions.Length);
            // idx numbers the kept positions from 0 with no gaps. oldPosIdx is the cursor into
            // oldPositions and moves only when a new position takes up an old slot.
            var idx = 0;
            var oldPosIdx = 0;
            // Ensures that at most one order-changed event is raised per call, however many users
            // moved.
            bool changeOrderEvent = false;

            foreach (var newPos in positions)
            {
                {
                    (int order, int? userId, ApprovalResultType result, bool messageHasBeenSent, PositionEmptyUserTypeEnum? type)? orderPos = null;
                    // orderPos is the old entry at the cursor. It is null once the new list runs
                    // past the old one.
                    if (oldPosIdx < oldPositions.Count)
                    {
                        orderPos = oldPositions[oldPosIdx];
                    }

                    (int order, int? userId, ApprovalResultType result, bool messageHasBeenSent, PositionEmptyUserTypeEnum? type)? userPos = null;
                    // userPos matches only on the explicitly given UserId, not on a supervisor
                    // filled in below, so auto-assigned positions never inherit an old result or
                    // sent flag.
                    var userPosIdx = oldPositions.FindIndex(x =>
                                    x.userId.HasValue && newPos.UserId.HasValue && x.userId == newPos.UserId);
                    if (userPosIdx >= 0)
                    {
                        userPos = oldPositions[userPosIdx];
                    }

                    var type = newPos.ToEntityEnum();
                    var userId = newPos.UserId;
                    // For example, an empty position of type AutoAssignSupervisor on a ticket
                    // whose requester has supervisor 7 becomes a position for user 7. Without a
                    // requester it stays empty.
                    if (!userId.HasValue && type == PositionEmptyUserTypeEnum.AutoAssignSupervisor)
                    {
                        userId = ticket.Requester?.IdSupervisor;
                    }
                    // A user already placed, for example a supervisor who is also listed
                    // explicitly, is skipped without taking an Order number or moving the cursor.
                    if (userId.HasValue && resultList.Any(ta => ta.User != null && ta.User.Id == userId.Value ))
                        continue;
                    {
                        // A user kept from the old path keeps their previous Result and
                        // MessageHasBeenSent, even if moved to a different slot.
                        var approvalPathPosition = new DomainModel.Approvals.TicketApprovalPathPosition
                        {
                            Ticket = ticket,
                            Order = idx++,
                            EmptyUserType = type,
                            User = userId.HasValue ? await _localUserContext.GetUser(userId.Value) : null,
                            MessageHasBeenSent = userPos?.messageHasBeenSent ?? false,
                            Result = userPos?.result ?? ApprovalResultType.Pending,
                            Hint = newPos.Hint,
                        };
                        resultList.Add(approvalPathPosition);

                        // This counts as an addition when there is no old slot left, or when an
                        // empty old slot is filled by a user absent from the old path. The cursor
                        // does not move, so that old slot is compared with the next new position.
                        if (!orderPos.HasValue
                            || (!orderPos.Value.userId.HasValue && newPos.UserId.HasValue && !userPos.HasValue)
                            )
                        {
                            // The added event's snapshot uses the requested UserId, so an
                            // auto-assigned supervisor is recorded with a null ApproverId.
                            ticketEvents.Add(new TicketApproverAddedEvent(_originContext.Origin, ticket, approvalPathPosition.User));
                            domainEvents.Add(new TicketApprovePathEvent(System.Guid.Empty
                                , TicketApprovePathEventTypeEnum.TicketApproverAdded
                                , null
                                , _originContext.Origin)
                            {
                                NewPosition = new TicketApprovePathEventPositionSnapshot
                                {
                                    ApproverId = newPos.UserId,
                                    MessageHasBeenSent = approvalPathPosition.MessageHasBeenSent,
                                    Order = approvalPathPosition.Order,
                                    Result = approvalPathPosition.Result
                                }
                            });
                            continue;
                        }
                        else if (!orderPos.Value.userId.HasValue && newPos.UserId.HasValue
                            || (orderPos.Value.userId.HasValue && !newPos.UserId.HasValue)
                            || (orderPos.HasValue && orderPos.Value.userId.HasValue && newPos.UserId.HasValue && orderPos.Value.userId != newPos.UserId))
                        {
                            // This is a move rather than a replacement. Old [A,B] with new [B,A]:
                            // B matches index 1, which is removed, and the cursor stays on A. An
                            // order-changed event is raised, then A matches A at the cursor, and
                            // no removal follows.
                            if (newPos.UserId.HasValue && userPos.HasValue)
                            {
                                oldPositions.RemoveAt(userPosIdx);
                                // Removing an entry before the cursor shifts later entries down by
                                // one, so decrementing keeps the cursor on the same old slot.
                                if (userPosIdx < oldPosIdx)
                                {
                                    oldPosIdx--;
                                }
                                if (!changeOrderEvent)
                                {
                                    ticketEvents.Add(new TicketApproverOrderChangedEvent(_originContext.Origin, ticket));
                                    domainEvents.Add(new TicketApprovePathEvent(System.Guid.Empty
                                                    , TicketApprovePathEventTypeEnum.TicketApproverOrderChanged
                                                    , null
                                                    , _originContext.Origin
                                                    )
                                    {
                                        NewPosition = new TicketApprovePathEventPositionSnapshot
                                        {
                                            ApproverId = newPos.UserId.Value,
                                            MessageHasBeenSent = approvalPathPosition.MessageHasBeenSent,
                                            Order = approvalPathPosition.Order,
                                            Result = approvalPathPosition.Result
                                        }
                                    });
                                    changeOrderEvent = true;
                                }
                                // The cursor is left in place because the moved user did not take
                                // up the old slot at the cursor.
                                continue;
                            }
                            else
                            {
                                // This replaces the occupant of the same slot in place, covering
                                // an empty slot becoming a user, a user becoming empty, and one
                                // user replaced by a different one. Both old and new snapshots are
                                // recorded.
                                ticketEvents.Add(new TicketApproverChangedEvent(_originContext.Origin, ticket,
                                    approvalPathPosition.User,
                                    orderPos.Value.userId.HasValue ? await _localUserContext.GetUser(orderPos.Value.userId.Value) : null));
                                domainEvents.Add(new TicketApprovePathEvent(System.Guid.Empty
                                                , TicketApprovePathEventTypeEnum.TicketApproverChanged
                                                , null
                                                , _originContext.Origin
                                                )
                                {
                                    OldPosition = new TicketApprovePathEventPositionSnapshot
                                    {
                                        ApproverId = orderPos?.userId,
                                        MessageHasBeenSent = orderPos?.messageHasBeenSent ?? false,
                                        Order = orderPos?.order ?? 0,
                                        Result = orderPos?.result ?? ApprovalResultType.Pending
                                    },
                                    NewPosition = new TicketApprovePathEventPositionSnapshot
                                    {
                                        ApproverId = newPos.UserId,
                                        MessageHasBeenSent = approvalPathPosition.MessageHasBeenSent,
                                        Order = approvalPathPosition.Order,
                                        Result = approvalPathPosition.Result
                                    }
                                });
                            }
                        }
                        // This is reached for a replacement and also when both slots hold the same
                        // user or are both empty, which raise no event.
                        oldPosIdx++;
                    }
                }
            }

            // Old entries from the cursor onward have no counterpart. Old [A,B] with new [C] gives
            // a change from A to C, then this loop records B as removed.
            while (oldPosIdx < oldPositions.Count)
            {
                var oldPosition = oldPositions[oldPosIdx];
                // Leftover empty old slots are dropped silently, since a removal event needs a
                // user.
                if (oldPosition.userId.HasValue)
                {
                    ticketEvents.Add(new TicketApproverRemovedEvent(_originContext.Origin, ticket,
                                        await _localUserContext.GetUser(oldPosition.userId.Value)));
                    domainEvents.Add(new TicketApprovePathEvent(System.Guid.Empty
                                    , TicketApprovePathEventTypeEnum.TicketApproverRemoved
                                    , null
                                    , _originContext.Origin
                                    )
                    {
                        OldPosition = new TicketApprovePathEventPositionSnapshot
                        {
                            ApproverId = oldPosition.userId.Value,
                            MessageHasBeenSent = oldPosition.messageHasBeenSent,
                            Order = oldPosition.order,
                            Result = oldPosition.result
                        }
                    });
                }
                oldPosIdx++;
            }

            // Order values in the result are 0 to n-1 in input order. Skipped duplicates leave no
            // gap.
            return resultList.ToArray();
        }
    }
}
