/*
 * Exposes the Entity Framework sets for approval templates, their positions, and the approval path
 * positions on tickets.
 */
using Tallarel.Helpdesk.DomainModel.Approvals;
using System.Data.Entity;

namespace Tallarel.HelpDesk.Domain.Interface.Tickets.Approval
{
    public interface IApprovalContext
    {
        DbSet<ApprovalTemplatePosition> ApprovalTemplatePositions { get; set; }
        DbSet<ApprovalTemplate> ApprovalTemplates { get; set; }
        DbSet<TicketApprovalPathPosition> TicketApprovalPathPositions { get; set; }
    }
}
