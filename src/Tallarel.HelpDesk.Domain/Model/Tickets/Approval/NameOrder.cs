/*
 * Sort order for approval templates by name, ascending by default.
 */
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.HelpDesk.Domain.Model.Tickets.Approval;

public class NameOrder : AOrder<ApprovalTemplate, string>
{
    /// <summary>
    /// This is also the order the ordering class falls back to when no column is set.
    /// </summary>
    public NameOrder(bool asc = true)
        : base(asc)
    {
    }

    public override Expression<Func<ApprovalTemplate, string>> OrderFunc => t => t.Name;
}
