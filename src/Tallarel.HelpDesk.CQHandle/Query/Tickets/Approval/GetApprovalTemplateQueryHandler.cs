/*
 * Returns one approval template by its ApprovalTemplateId as an ApprovalTemplateDto. The template
 * is fetched through the approval context and converted with ToRestWithPositions, rather than the
 * ToRest header conversion used when listing templates.
 */
using System.Threading.Tasks;
using Tallarel.Core.App;
using Tallarel.Helpdesk.RestModels.Approval;
using Tallarel.Helpdesk.RestModels.Approval.Queries;
using Tallarel.HelpDesk.Domain.Interface.Tickets.Approval;

namespace Tallarel.HelpDesk.CQHandle.Query.Tickets.Approval
{
    public class GetApprovalTemplateQueryHandler : BaseHandler,
                                                   IQueryHandler<GetApprovalTemplateQuery, ApprovalTemplateDto>
    {
        private readonly IApprovalContext _approvalContext;

        public GetApprovalTemplateQueryHandler(IApprovalContext approvalContext)
        {
            _approvalContext = approvalContext;
        }

        public async Task<ApprovalTemplateDto> HandleQuery(GetApprovalTemplateQuery query)
        {
            var approval = await _approvalContext.GetApprovalTemplate(query.ApprovalTemplateId);
            return approval.ToRestWithPositions();
        }
    }
}
