/*
 * Command that names, by id, the approval template to delete.
 */
using Tallarel.Core.Domain;
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.HelpDesk.Domain.Command.Tickets.Approval.Template
{
    public class DeleteApprovalTemplateCommand:ICommand
    {
        public Guid ApprovalTemplateId { get; set; }
    }
}
