/*
 * Carries only the identifier of the approval template to delete.
 */
using System;
using Tallarel.Core.Domain;

namespace Tallarel.Helpdesk.RestModels.Approval.Template
{
    public class DeleteApprovalTemplateCommand : ICommand
    {
        public Guid ApprovalTemplateId { get; set; }
    }
}
