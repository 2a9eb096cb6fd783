/*
 * Query for one approval template by id. Its result is ApprovalTemplateDto, which includes the
 * positions.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.Core.Domain;
using Tallarel.HelpDesk.Domain.Model.Tickets.Approval.Rest;

namespace Tallarel.HelpDesk.Domain.Query.Tickets.Approval
{
    public class GetApprovalTemplateQuery : IQuery<ApprovalTemplateDto>
    {
        public Guid ApprovalTemplateId { get; set; }
    }
}
