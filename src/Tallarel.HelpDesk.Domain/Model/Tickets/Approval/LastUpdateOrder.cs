/*
 * Sort order for approval templates by their last update time.
 */
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.HelpDesk.Domain.Model.Tickets.Approval;

public class LastUpdateOrder : AOrder<ApprovalTemplate, DateTime>
{
    /// <summary>
    /// The direction has no default, so callers must pass it.
    /// </summary>
    public LastUpdateOrder(bool asc)
        : base(asc)
    {
    }

    public override Expression<Func<ApprovalTemplate, DateTime>> OrderFunc => t => t.LastUpdate;
}
