/*
 * Sort order for approval templates by the creator's full name.
 */
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.HelpDesk.Domain.Model.Tickets.Approval;

public class AuthorOrder : AOrder<ApprovalTemplate, string>
{
    /// <summary>
    /// Unlike NameOrder, this has no default direction, so callers must pass it.
    /// </summary>
    public AuthorOrder(bool asc)
        : base(asc)
    {
    }

    public override Expression<Func<ApprovalTemplate, string>> OrderFunc => t => t.Creator.FullName;
}
