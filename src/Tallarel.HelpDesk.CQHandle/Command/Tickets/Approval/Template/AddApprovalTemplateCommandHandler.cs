/*
 * Creates an approval template from a command. Validate delegates to the command's own check
 * against the approval context. RunCommand builds the entity with ToEntity, using the approval,
 * origin, categories and user contexts, adds it to the approval templates and announces it.
 */
using Tallarel.Core.App;
using Tallarel.Core.Domain.Tags;
using Tallarel.HelpDesk.App.Extensions.Tickets.Approval;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Interface.Tickets.Approval;
using Tallarel.HelpDesk.Domain.Interface.Users;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.RestModels.Approval.Template;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using System.Threading.Tasks;

namespace Tallarel.HelpDesk.CQHandle.Command.Tickets.Approval.Template
{
    public class AddApprovalTemplateCommandHandler : BaseHandler<AddApprovalTemplateCommand>
    {
        private readonly IApprovalContext _approvalContext;
        private readonly ICategoriesContext _categoriesContext;
        private readonly ILocalUserContext _localUserContext;
        private readonly IEventBus _eventBus;
        private readonly IOriginContext _originContext;
        public AddApprovalTemplateCommandHandler(
            IApprovalContext approvalContext,
            ICategoriesContext categoriesContext,
            ILocalUserContext localUserContext, IEventBus eventBus, IOriginContext originContext)
        {
            _approvalContext = approvalContext;
            _categoriesContext = categoriesContext;
            _localUserContext = localUserContext;
            _eventBus = eventBus;
            _originContext = originContext;
        }
        protected override Task Validate(AddApprovalTemplateCommand cmd)
        {
            return cmd.Validate(_approvalContext);
        }
        protected override async Task<bool> RunCommand(AddApprovalTemplateCommand cmd)
        {
            // ToEntity is given all four contexts and, unlike the call in the update handler, no
            // existing record.
            var entity = await cmd.ToEntity(_approvalContext, _originContext, _categoriesContext, _localUserContext);

            _approvalContext.ApprovalTemplates.Add(entity);
            // The event carries only the template Id, the Added type and the current origin, and
            // it is raised after the entity has been added to ApprovalTemplates.
            _eventBus.Trigger(
                new ApprovalTemplateEvent(entity.Id, ApprovalTemplateEventTypeEnum.Added, _originContext.Origin)
            );
            return true;
        }
    }
}
