/*
 * Query message asking for one approval template, picked by its ApprovalTemplateId.
 */
using Tallarel.Core.Domain;
using System;


namespace Tallarel.Helpdesk.RestModels.Approval.Queries
{
    public class GetApprovalTemplateQuery : IQuery<ApprovalTemplateDto>
    {
        public Guid ApprovalTemplateId { get; set; }
    }
}
