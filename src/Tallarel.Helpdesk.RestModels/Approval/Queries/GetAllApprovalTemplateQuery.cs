/*
 * Defines a query message asking for a paged list of approval template headers, with filtering and
 * ordering types carried by the inherited collection parameters.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.HelpDesk.Domain.Model.Tickets.Approval;


namespace Tallarel.Helpdesk.RestModels.Approval.Queries
{
public class GetAllApprovalTemplateQuery : GetCollectionQueryParams<ApprovalTemplateSpecification, ApprovalTemplateOrdering>, IQuery<PaginationResult<ApprovalTemplateHeaderDto>>
{
    #region Cstor

    public GetAllApprovalTemplateQuery()
    {
    }

    #endregion
}
}
