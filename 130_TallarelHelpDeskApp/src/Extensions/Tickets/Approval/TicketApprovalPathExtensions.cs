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
        /// Without approvers the result is always Undecided, whatever the path type; unknown path
        /// types are Undecided too.
        /// </summary>
        public static ApprovalResultType GetRecalculatedApprovalPathResult(this Helpdesk.DomainModel.Tickets.Ticket path)
        {
            if (path?.Approvers == null || !path.Approvers.Any())
            {
                return ApprovalResultType.Undecided;
            }

            switch(path.ApprovalPathType)
            {
                case ApprovalPathTypeEnum.AllMustAgree: return RecalculateForAllUsers(path.Approvers);
                case ApprovalPathTypeEnum.AnySupervisorCanApprove: return RecalculateForSpecifiedUser(path.Approvers);
                default: return ApprovalResultType.Undecided;
            }
        }

        /// <summary>
        /// One rejection decides the whole path; approval needs every position Approved.
        /// </summary>
        private static ApprovalResultType RecalculateForAllUsers(ICollection<TicketApprovalPathPosition> pathPositions)
        {
            if (pathPositions.Any(a => a.Result == ApprovalResultType.Rejected))
            {
                return ApprovalResultType.Rejected;
            }
            if (pathPositions.All(a => a.Result == ApprovalResultType.Approved))
            {
                return ApprovalResultType.Approved;
            }
            return ApprovalResultType.Undecided;
        }

        /// <summary>
        /// One approval decides the path; rejection needs every position Rejected, e.g. two
        /// rejected and one pending stays Undecided.
        /// </summary>
        private static ApprovalResultType RecalculateForSpecifiedUser(ICollection<TicketApprovalPathPosition> pathPositions)
        {
            if (pathPositions.Any(a => a.Result == ApprovalResultType.Approved))
            {
                return ApprovalResultType.Approved;
            }
            if (pathPositions.All(a => a.Result == ApprovalResultType.Rejected))
            {
                return ApprovalResultType.Rejected;
            }
            return ApprovalResultType.Undecided;
        }

        /// <summary>
        /// Recalculate the result of approval decision. 
        /// If cumulative result of all approvers is changed - returns true, else - returns false
        /// </summary>
        private static bool RecalculateApprovalPathResult(this Helpdesk.DomainModel.Tickets.Ticket path)
        {
            // A null stored result counts as Undecided, so moving from null to Undecided is not a
            // change.
            var oldRes = path.ApprovalDecisionResult ?? ApprovalResultType.Undecided;
            path.ApprovalDecisionResult = path.GetRecalculatedApprovalPathResult();
            // Returns true only when the stored result differs after recalculation; the ticket is
            // updated either way.
            return oldRes != (path.ApprovalDecisionResult ?? ApprovalResultType.Undecided);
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
                    case ApprovalResultType.Approved:
                        ticketEvent = new TicketAcceptedEvent(new Helpdesk.DomainModel.Origin(OriginType.Automatized), path);
                        break;
                    case ApprovalResultType.Rejected:
                        ticketEvent = new TicketRejectedEvent(new Helpdesk.DomainModel.Origin(OriginType.Automatized), path);
                        break;
                    // Going back to Undecided from a decided state emits a withdrawn event rather
                    // than nothing.
                    case ApprovalResultType.Undecided:
                        ticketEvent = new TicketDecisionWithdrawnEvent(new Helpdesk.DomainModel.Origin(OriginType.Automatized), path);
                        break;
                }
            }
            return ticketEvent;
        }        
    }
}
