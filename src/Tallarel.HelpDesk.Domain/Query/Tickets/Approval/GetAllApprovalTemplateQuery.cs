/*
 * Paged query for approval templates, filtered by ApprovalTemplateSpecification and sorted by
 * ApprovalTemplateOrdering. It returns header DTOs, which do not include positions.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Mapping;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.HelpDesk.Domain.Model.Tickets.Approval;
using Tallarel.HelpDesk.Domain.Model.Tickets.Approval.Rest;

namespace Tallarel.HelpDesk.Domain.Query.Tickets.Approval
{
    public class GetAllApprovalTemplateQuery : GetCollectionQueryParams<ApprovalTemplateSpecification, ApprovalTemplateOrdering>, IQuery<PaginationResult<ApprovalTemplateHeaderDto>>
    {
    }
}
