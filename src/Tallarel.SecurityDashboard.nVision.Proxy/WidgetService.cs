/*
 * Handles adding, deleting, moving and updating widgets. Each change is saved through the widget
 * repository and announced on the event bus with the current origin. Checks run before writes: a
 * locked dashboard blocks deletion, a deleted or locked source dashboard blocks moves, and
 * read-only or locked widgets block general updates. Deleting under a freemium licence without a
 * service agreement also unlocks locked widgets among the first three of the dashboard.
 */
using Tallarel.Core.Domain;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.Dashboard.DomainEvents;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.SecurityDashboard.Domain;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;
using Tallarel.SecurityDashboard.Widgets;
using Tallarel.Vision.Web.PropertyUpdater;
using System;
using System.Linq;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.SecurityDashboard.nVision.Proxy
{
    public class WidgetService : BaseWidgetDataService, IWidgetService
    {
        private readonly IDashboardService _dashboardService;
        private readonly IEventBus _eventBus;
        private readonly IOriginContext _originContext;
        private readonly IWidgetAccessService _widgetAccessService;
        private readonly IWidgetRepository _widgetRepository;

        public WidgetService(
            IWidgetRepository widgetRepository, IDashboardService dashboardService,
            IEventBus eventBus, IOriginContext originContext, IWidgetAccessService widgetAccessService,
            IUnitOfWork unitOfWork
            ) : base(unitOfWork)
        {
            _widgetRepository = widgetRepository;
            _originContext = originContext;
            _widgetAccessService = widgetAccessService;
            _dashboardService = dashboardService;
            _eventBus = eventBus;
        }

        public void Add(Widget newWidget)
        {
            _widgetRepository.Add(newWidget);
            // Reads newWidget.Dashboard.Id, so the widget must have its dashboard set before Add.
            // The event is raised only after the repository write.
            _eventBus.Trigger(new WidgetAddedDomainEvent(newWidget.Id, newWidget.Dashboard.Id, _originContext.Origin));
        }

        public void Delete(Guid pkey)
        {
            // The dashboard is captured before the delete, so its lock state and its widgets can
            // still be reached afterwards.
            var dashboard = Get(pkey).Dashboard;
            Require.IsFalse(dashboard.Locked, () => new DashboardLockedException());

            // The licence model comes from the base class and is read before the delete, so a
            // failure there leaves the widget in place.
            var licenseModel = GetLicenseModel();

            _widgetRepository.Delete(pkey);

            if (!licenseModel.IsServiceAgreement && licenseModel.IsFreemium)
            {
                // ToList materialises the first three widgets by Id before filtering on Locked, so
                // only locked widgets among those three are unlocked. For example, with five
                // widgets where the second and fourth by Id are locked, only the second is
                // unlocked and the fourth stays locked.
                var oldest3LockedWidgets = dashboard.Widgets.OrderBy(w => w.Id).Take(3)
                                                    .ToList()
                                                    .Where(w => w.Locked);

                foreach (var widget in oldest3LockedWidgets)
                {
                    widget.Locked = false;
                    // Each widget that is unlocked gets its own update event.
                    _eventBus.Trigger(new WidgetUpdatedDomainEvent(widget.Id, _originContext.Origin));
                }
            }

            // The delete event is raised last, after any unlock events.
            _eventBus.Trigger(new WidgetDeletedDomainEvent(pkey, _originContext.Origin));
        }

        public Widget Get(Guid id)
        {
            return _widgetRepository.Get(id);
        }

        public void MoveWidgetToAnotherDashboard(Guid widgetId, Guid destinationDashboardId, int row, int column)
        {
            var widget = _widgetRepository.Get(widgetId);

            // Only the source dashboard is checked here, while the destination comes straight from
            // the dashboard service.
            Require.IsFalse(widget.Dashboard.Deleted || widget.Dashboard.Locked,
                            () =>
                                new ArgumentException<DomainModel.Dashboard.Dashboard>(
                                    "Can't move widget from deleted dashboard!"));

            var destinationDashboard = _dashboardService.Get(destinationDashboardId);
            // The dashboard is reassigned on the loaded entity, and the new row and column go
            // through a position updater for the same widget id.
            widget.Dashboard = destinationDashboard;
            _widgetRepository.Update(new WidgetPositionUpdater(widgetId)
            {
                Column = PropertyUpdater<int>.Update(column),
                Row = PropertyUpdater<int>.Update(row)
            });
            // A move raises the general update event rather than a separate move event.
            _eventBus.Trigger(new WidgetUpdatedDomainEvent(widgetId,
                _originContext.Origin));
        }

        public void Update(WidgetPositionUpdater positionUpdater)
        {
            // This overload writes the position without the read-only or lock checks that the
            // other Update applies.
            _widgetRepository.Update(positionUpdater);
            _eventBus.Trigger(new WidgetUpdatedDomainEvent(positionUpdater.Id, _originContext.Origin));
        }

        public void Update(BaseWidgetUpdater widgetUpdater)
        {
            var widget = Get(widgetUpdater.Id);

            // The read-only check runs before the lock check, so a widget that is both read-only
            // and locked gets the module message.
            if (_widgetAccessService.IsWidgetReadonly(widget))
            {
                throw new ForbiddenException(
                    $"Can't update widgets from {widget.NVisionModule} module!");
            }

            if (widget.Locked)
            {
                throw new ForbiddenException("Can't update locked widget!");
            }

            // An updater that needs no change causes no write and no event.
            if (widgetUpdater.NeedsSomeUpdate)
            {
                _widgetRepository.Update(widgetUpdater);
                _eventBus.Trigger(new WidgetUpdatedDomainEvent(widgetUpdater.Id, _originContext.Origin));
            }
        }
    }
}
