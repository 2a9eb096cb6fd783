/*
 * Sort order for approval templates by approval path type, ascending unless false is passed. The
 * key is an expression tree, so a query provider can translate it.
 */
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.HelpDesk.Domain.Model.Tickets.Approval;

public class ApprovalPathTypeOrder : AOrder<ApprovalTemplate, ApprovalPathTypeEnum>
{
    public ApprovalPathTypeOrder(bool asc = true)
        : base(asc)
    {
    }

    public override Expression<Func<ApprovalTemplate, ApprovalPathTypeEnum>> OrderFunc => t => t.ApprovalPathType;
}
