/*
 * Removes an approval template by Id. Categories that point to it are unlinked, the template is
 * removed from the approval context, and a Deleted event with the template Id and the current
 * origin is published. Unlike the add and update handlers, it implements HandleCommand directly
 * and defines no Validate step.
 */
using Tallarel.Core.App;
using Tallarel.Core.Domain.Tags;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Interface.Tickets.Approval;
using Tallarel.Helpdesk.RestModels.Approval.Template;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using System.Threading.Tasks;

namespace Tallarel.HelpDesk.CQHandle.Command.Tickets.Approval.Template
{
    public class DeleteApprovalTemplateCommandHandler : BaseHandler, ICommandHandler<DeleteApprovalTemplateCommand>
    {
        private readonly IApprovalContext _approvalContext;
        private readonly IEventBus _eventBus;
        private readonly IOriginContext _originContext;
        public DeleteApprovalTemplateCommandHandler(
            IApprovalContext approvalContext, IEventBus eventBus, IOriginContext originContext)
        {
            _approvalContext = approvalContext;
            _eventBus = eventBus;
            _originContext = originContext;
        }

        public async Task<bool> HandleCommand(DeleteApprovalTemplateCommand cmd)
        {
            var entity = await _approvalContext.GetApprovalTemplate(cmd.ApprovalTemplateId);

            // Each linked category has its ApprovalTemplateId cleared before the template is
            // removed, so no category keeps a reference to it; a null Categories list is skipped.
            if (entity.Categories != null)
            {
                foreach (var category in entity.Categories)
                {
                    category.ApprovalTemplateId = null;
                }
            }

            _approvalContext.ApprovalTemplates.Remove(entity);
            _eventBus.Trigger(
                new ApprovalTemplateEvent(entity.Id, ApprovalTemplateEventTypeEnum.Deleted, _originContext.Origin)
            );
            
            return true;
        }

    }
}
