/*
 * Loads an approval template by id from the approval context. When no row matches it throws
 * NotFoundException of ApprovalTemplate, so callers get either a template or that exception, never
 * null.
 */
using System;
using System.Data.Entity;
using System.Threading.Tasks;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.nVision.Web.Exceptions;

// ReSharper disable once CheckNamespace
namespace Tallarel.HelpDesk.Domain.Interface.Tickets.Approval
{
    public static class ApprovalContextExtension
    {
        public static async Task<ApprovalTemplate> GetApprovalTemplate(
            this IApprovalContext context, Guid approvalTemplateId)
        {
            var user = await context.ApprovalTemplates.FirstOrDefaultAsync(a => a.Id == approvalTemplateId);

            if (user == null)
                throw new NotFoundException<ApprovalTemplate>();

            return user;
        }
    }
}
