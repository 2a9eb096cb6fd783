/*
 * Applies a command's changes to an existing approval template. Validate passes cmd.Id along with
 * the approval context, which the add handler's validation does not do. RunCommand loads the
 * stored record and hands it to ToEntity together with the approval, origin, categories and user
 * contexts. It then publishes an Updated event.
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
    public class UpdateApprovalTemplateCommandHandler : BaseHandler<UpdateApprovalTemplateCommand>
    {
        private readonly IApprovalContext _approvalContext;
        private readonly ICategoriesContext _categoriesContext;
        private readonly ILocalUserContext _localUserContext;
        private readonly IEventBus _eventBus;
        private readonly IOriginContext _originContext;
        public UpdateApprovalTemplateCommandHandler(
            IApprovalContext approvalContext, 
            ICategoriesContext categoriesContext,
            ILocalUserContext localUserContext, 
            IEventBus eventBus, IOriginContext originContext)
        {
            _approvalContext = approvalContext;
            _categoriesContext = categoriesContext;
            _localUserContext= localUserContext;
            _eventBus = eventBus;
            _originContext = originContext;
        }

        protected override Task Validate(UpdateApprovalTemplateCommand cmd)
        {
            return cmd.Validate(_approvalContext, cmd.Id);
        }
        protected override async Task<bool> RunCommand(UpdateApprovalTemplateCommand cmd)
        {
            var record = await _approvalContext.GetApprovalTemplate(cmd.Id);
            // ToEntity's return value is discarded; the record passed in as the last argument is
            // the one whose Id the event reports.
            await cmd.ToEntity(_approvalContext, _originContext, _categoriesContext, _localUserContext, record);
            // The event carries only the template Id, the Updated type and the current origin, in
            // the same shape as the add and delete handlers' events.
            _eventBus.Trigger(
                new ApprovalTemplateEvent(record.Id, ApprovalTemplateEventTypeEnum.Updated, _originContext.Origin)
            );

            return true;
        }
    }
}
