/*
 * Abstract base for agent-facing ticket presenters. It takes the same shared presenters and metric
 * conditions checker as BaseTicketPresenter and forwards them to that base unchanged. It adds one
 * dependency of its own: the service that reports whether a ticket changed since it was last read.
 * Subclasses such as the attachments presenter use this service alongside the inherited presenters
 * when they fill the agent resource.
 */
using Tallarel.Helpdesk.Application.Tickets;
using Tallarel.Helpdesk.DevicesAndDepartments.Extensions;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;
using Tallarel.Helpdesk.DomainModel.Origins;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels.Resources.Tickets;
using Tallarel.Helpdesk.RestModels.Resources.Users;
using Tallarel.HelpDesk.Domain.Model.Devices.Rest;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Category = Tallarel.Helpdesk.DomainModel.Category;
using Device = Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.Device;
using Priority = Tallarel.Helpdesk.DomainModel.Priority;
using Ticket = Tallarel.Helpdesk.DomainModel.Tickets.Ticket;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters.Tickets
{
    public abstract class BaseTicketForAgentPresenter : BaseTicketPresenter, ITicketForAgentPresenter
    {
        /// <summary>
        /// Protected so that subclasses can call UpdatedSinceLastRead directly while building their
        /// output. It is set once in the constructor and never replaced.
        /// </summary>
        protected readonly ITicketUpdatedSinceLastReadService _ticketUpdatedSinceLastReadService;

        /// <summary>
        /// Base arguments are matched by position. The read-tracking service is left out of the
        /// base call and kept in this class instead.
        /// </summary>
        protected BaseTicketForAgentPresenter(
            IPresenter<Device, HelpDesk.Domain.Model.Devices.Rest.Device> devicePresenter,
            IPresenter<Category, Tallarel.Helpdesk.RestModels.Resources.Categories.CategoryWithCategoryFolder> categoryPresenter,
            IPresenter<Priority, Tallarel.Helpdesk.RestModels.Resources.Priorities.Priority> priorityPresenter,
            IPresenter<Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEvent, Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketMetricEvent>
                ticketMetricPresenter,
            ITicketUpdatedSinceLastReadService ticketUpdatedSinceLastReadService,
            Tallarel.Helpdesk.ServiceLevelAgreements.IMetricConditionsChecker conditionsChecker,
            IPresenter<Ticket, TicketCustomFieldsModel> ticketCustomFieldsPresenter)
            : base(devicePresenter, categoryPresenter, priorityPresenter, ticketMetricPresenter, conditionsChecker, ticketCustomFieldsPresenter)
        {
            _ticketUpdatedSinceLastReadService = ticketUpdatedSinceLastReadService;
        }
    }
}
