/*
 * Shared base for agent-facing ticket presenters, holding the injected presenters and services
 * that derived classes use to build their models. Its one method picks the ticket's main metric
 * overrun event and hands it to the metric event presenter. It returns null when the ticket is
 * closed or has no such event.
 */
using Tallarel.Helpdesk.Application.Tickets;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using System.Linq;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters.Tickets
{
    public abstract class BaseTicketForAgentPresenter
    {
        /// <summary>
        /// The fields are protected so derived presenters can use them directly. Within this class,
        /// only _ticketMetricPresenter is used.
        /// </summary>
        protected readonly IPresenter<Category, RestModels.Resources.Categories.CategoryWithCategoryFolder> _categoryPresenter;
        protected readonly IMetricConditionsChecker _conditionsChecker;
        protected readonly IPresenter<Device, Tallarel.HelpDesk.Domain.Model.Devices.Rest.Device> _devicePresenter;
        protected readonly IPresenter<Priority, RestModels.Resources.Priorities.Priority> _priorityPresenter;
        protected readonly IPresenter<TicketMetricEvent, RestModels.Resources.Tickets.TicketMetricEvent> _ticketMetricPresenter;
        protected readonly ITicketUpdatedSinceLastReadService _ticketUpdatedSinceLastReadService;
        protected readonly IPresenter<Ticket, RestModels.Resources.Tickets.TicketCustomFieldsModel> _ticketCustomFieldsPresenter;

        protected BaseTicketForAgentPresenter(
            IPresenter<Device, Tallarel.HelpDesk.Domain.Model.Devices.Rest.Device> devicePresenter,
            IPresenter<Category, RestModels.Resources.Categories.CategoryWithCategoryFolder> categoryPresenter,
            IPresenter<Priority, RestModels.Resources.Priorities.Priority> priorityPresenter,
            IPresenter<TicketMetricEvent, RestModels.Resources.Tickets.TicketMetricEvent> ticketMetricPresenter,
            ITicketUpdatedSinceLastReadService ticketUpdatedSinceLastReadService,
            IMetricConditionsChecker conditionsChecker,
            IPresenter<Ticket, RestModels.Resources.Tickets.TicketCustomFieldsModel> ticketCustomFieldsPresenter)
        {
            _devicePresenter = devicePresenter;
            _categoryPresenter = categoryPresenter;
            _priorityPresenter = priorityPresenter;
            _ticketMetricPresenter = ticketMetricPresenter;
            _ticketUpdatedSinceLastReadService = ticketUpdatedSinceLastReadService;
            _conditionsChecker = conditionsChecker;
            _ticketCustomFieldsPresenter = ticketCustomFieldsPresenter;
        }

        protected RestModels.Resources.Tickets.TicketMetricEvent GetMetricOverRunEvent(Ticket ticket)
        {
            // Only the Closed status suppresses the event.
            var isTicketClosedOrCompleted = ticket.Status == TicketStatus.Closed;
            if (isTicketClosedOrCompleted)
            {
                return null;
            }

            // Among events flagged as the main overrun event, running ones sort ahead of stopped
            // ones, and then the earliest OverRunDate wins. With A stopped at 9:00, B running at
            // 11:00 and C running at 10:00, C is chosen. If none is running, the stopped event
            // with the earliest OverRunDate is returned despite the variable name.
            var ticketMainRunningEvent = ticket.MetricEvents
                .Where(e => e.IsTicketMainOverRunEvent)
                .OrderBy(e => e.IsRunning ? 0 : 1)
                .ThenBy(e => e.OverRunDate)
                .FirstOrDefault();

            // Having no main overrun event, including an empty MetricEvents, yields null rather
            // than an empty model.
            if (ticketMainRunningEvent == null)
            {
                return null;
            }

            return _ticketMetricPresenter.Present(ticketMainRunningEvent);
        }
    }
}
