using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using System.Linq;
using System.Collections.Generic;

namespace Tallarel.HelpDesk.App.Extensions.Tickets.Approval
{
    public static class TicketApprovalPathExtensions
    {
        /// <summary>
        /// Without approvers the result is always Pending, whatever the path type; unknown path
        /// types are Pending too.
        /// </summary>
        public static ApprovalResultType GetRecalculatedApprovalPathResult(this Helpdesk.DomainModel.Tickets.Ticket path)
        {
            if (path?.Approvers == null || !path.Approvers.Any())
            {
                return ApprovalResultType.Pending;
            }

            switch(path.ApprovalPathType)
            {
                case ApprovalPathTypeEnum.All: return RecalculateForAllUsers(path.Approvers);
                case ApprovalPathTypeEnum.Specified: return RecalculateForSpecifiedUser(path.Approvers);
                default: return ApprovalResultType.Pending;
            }
        }

        /// <summary>
        /// One rejection decides the whole path; approval needs every position Accepted.
        /// </summary>
        private static ApprovalResultType RecalculateForAllUsers(ICollection<TicketApprovalPathPosition> pathPositions)
        {
            if (pathPositions.Any(a => a.Result == ApprovalResultType.Rejected))
            {
                return ApprovalResultType.Rejected;
            }
            if (pathPositions.All(a => a.Result == ApprovalResultType.Accepted))
            {
                return ApprovalResultType.Accepted;
            }
            return ApprovalResultType.Pending;
        }

        /// <summary>
        /// One approval decides the path; rejection needs every position Rejected, e.g. two
        /// rejected and one pending stays Pending.
        /// </summary>
        private static ApprovalResultType RecalculateForSpecifiedUser(ICollection<TicketApprovalPathPosition> pathPositions)
        {
            if (pathPositions.Any(a => a.Result == ApprovalResultType.Accepted))
            {
                return ApprovalResultType.Accepted;
            }
            if (pathPositions.All(a => a.Result == ApprovalResultType.Rejected))
            {
                return ApprovalResultType.Rejected;
            }
            return ApprovalResultType.Pending;
        }

        /// <summary>
        /// Recalculate the result of approval decision. 
        /// If cumulative result of all approvers is changed - returns true, else - returns false
        /// </summary>
        private static bool RecalculateApprovalPathResult(this Helpdesk.DomainModel.Tickets.Ticket path)
        {
            // A null stored result counts as Pending, so moving from null to Pending is not a
            // change.
            var oldRes = path.ApprovalDecisionResult ?? ApprovalResultType.Pending;
            path.ApprovalDecisionResult = path.GetRecalculatedApprovalPathResult();
            // Returns true only when the stored result differs after recalculation; the ticket is
            // updated either way.
            return oldRes != (path.ApprovalDecisionResult ?? ApprovalResultType.Pending);
        }

        /// <summary>
        /// Recalculate the result of approvers decisions and returns final single decision event
        /// </summary>
        public static TicketEvent CalcFinalDecisionTicketEvent(this Helpdesk.DomainModel.Tickets.Ticket path)
        {
            // Has the side effect of writing the new result onto the ticket before the event is
            // chosen.
            var isFinalResultChangedEvent = path.RecalculateApprovalPathResult();
            TicketEvent ticketEvent = null;
            // Returns null when nothing changed, so repeated calls produce at most one event per
            // transition.
            if (isFinalResultChangedEvent)
            {
                switch (path.ApprovalDecisionResult)
                {
                    case ApprovalResultType.Accepted:
                        ticketEvent = new TicketAcceptedEvent(new Helpdesk.DomainModel.Origin(OriginType.ApprovalFlow), path);
                        break;
                    case ApprovalResultType.Rejected:
                        ticketEvent = new TicketRejectedEvent(new Helpdesk.DomainModel.Origin(OriginType.ApprovalFlow), path);
                        break;
                    // Going back to Pending from a decided state emits a withdrawn event rather
                    // than nothing.
                    case ApprovalResultType.Pending:
                        ticketEvent = new TicketDecisionWithdrawnEvent(new Helpdesk.DomainModel.Origin(OriginType.ApprovalFlow), path);
                        break;
                }
            }
            return ticketEvent;
        }        
    }
}
