/*
 * Turns per-column sort directions for approval templates into one order object. Only the first
 * column not set to None is used, checked in the order name, path type, author, last update; any
 * later columns are ignored.
 */
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.HelpDesk.Domain.Model.Tickets.Approval;

public class ApprovalTemplateOrdering : IOrdering<ApprovalTemplate>
{
    public OrderDirection Name { get; set; }

    public OrderDirection ApprovalPathType { get; set; }

    public OrderDirection Author { get; set; }

    public OrderDirection LastUpdate { get; set; }

    /// <summary>
    /// Example: Author Desc with LastUpdate Asc gives AuthorOrder(false), because the author check
    /// runs first.
    /// </summary>
    public IOrder<ApprovalTemplate> AsOrder()
    {
        if (Name != OrderDirection.None)
        {
            return new NameOrder(Name == OrderDirection.Asc);
        }

        if (ApprovalPathType != OrderDirection.None)
        {
            return new ApprovalPathTypeOrder(ApprovalPathType == OrderDirection.Asc);
        }

        if (Author != OrderDirection.None)
        {
            return new AuthorOrder(Author == OrderDirection.Asc);
        }

        if (LastUpdate != OrderDirection.None)
        {
            return new LastUpdateOrder(LastUpdate == OrderDirection.Asc);
        }

        // Reached only when every column is None, so Name == Asc is false and NameOrder gets false
        // for ascending.
        return new NameOrder(Name == OrderDirection.Asc);
    }
}
