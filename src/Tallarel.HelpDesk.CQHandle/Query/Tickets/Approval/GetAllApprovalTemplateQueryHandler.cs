/*
 * Lists approval templates as paged header DTOs. The handler passes the approval context's
 * template set, the incoming query and a converter to ToPaginationResult. Its type arguments fix
 * the DTO, the entity, and the specification and ordering types used for filtering and sorting.
 * Each template on the page is converted by the static Cast method.
 */
using System.Threading.Tasks;
using Tallarel.Core.App;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.RestModels.Approval;
using Tallarel.Helpdesk.RestModels.Approval.Queries;
using Tallarel.HelpDesk.Domain.Interface.Tickets.Approval;
using Tallarel.HelpDesk.Domain.Model.Tickets.Approval;

namespace Tallarel.HelpDesk.CQHandle.Query.Tickets.Approval
{
    public class GetAllApprovalTemplateQueryHandler : BaseHandler,
                                                      IQueryHandler<GetAllApprovalTemplateQuery,
                                                          PaginationResult<Helpdesk.RestModels.Approval.
                                                              ApprovalTemplateHeaderDto>>
    {
        private readonly IApprovalContext _approvalContext;

        public GetAllApprovalTemplateQueryHandler(IApprovalContext approvalContext)
        {
            _approvalContext = approvalContext;
        }

        public async Task<PaginationResult<Helpdesk.RestModels.Approval.ApprovalTemplateHeaderDto>> HandleQuery(
            GetAllApprovalTemplateQuery query)
        {
            return await _approvalContext.ApprovalTemplates.ToPaginationResult<Helpdesk.RestModels.Approval.
                    ApprovalTemplateHeaderDto, ApprovalTemplate, ApprovalTemplateSpecification,
                ApprovalTemplateOrdering>(query,
                Cast);
        }

        /// <summary>
        /// Static and stateless, it maps one template with ToRest to the header DTO, passing null
        /// as its only argument.
        /// </summary>
        private static Helpdesk.RestModels.Approval.ApprovalTemplateHeaderDto Cast(ApprovalTemplate item)
        {
            return item.ToRest<Helpdesk.RestModels.Approval.ApprovalTemplateHeaderDto>(null);
        }
    }
}
