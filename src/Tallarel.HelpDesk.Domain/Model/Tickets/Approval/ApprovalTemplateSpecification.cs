/*
 * Specification for approval templates that supplies no filters.
 */
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.nVision.Web.DomainCore;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Tallarel.HelpDesk.Domain.Model.Tickets.Approval;

public class ApprovalTemplateSpecification : ISpecification<ApprovalTemplate>
{
    /// <summary>
    /// A new, empty filter list is built on every call.
    /// </summary>
    public IEnumerable<IFilter<ApprovalTemplate>> AsEnumerableFilters() => 
        new List<IFilter<ApprovalTemplate>>();
}
