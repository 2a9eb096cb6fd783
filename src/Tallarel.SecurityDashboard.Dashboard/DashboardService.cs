/*
 * Manages dashboards and the widget grid laid out on each one. Add refuses to create dashboards
 * under a freemium license that has no service agreement. The row and column methods read the
 * dashboard, delete or move the widgets affected, and then write the new grid size through a
 * DashboardUpdater. Most changes end by triggering a DashboardUpdatedDomainEvent tagged with the
 * current origin. LicenseChanged works differently: it sets Locked flags directly on the loaded
 * entities, and LicenseRefreshService calls SaveChanges after it to persist them.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Courier.Modules;
using Tallarel.Core.Domain.Model.Courier.Settings.License;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;
using Tallarel.SecurityDashboard.Domain;
using Tallarel.SecurityDashboard.Shared.Network;

namespace Tallarel.SecurityDashboard.Dashboard
{
    using global::Tallarel.SecurityDashboard.Dashboard.DomainEvents;

    public class DashboardService : IDashboardService
    {
        private readonly IDashboardRepository _dashboardRepository;
        private readonly IEventBus _eventBus;
        private readonly ILicenseRemoteModule _licenseRemoteModule;
        /// <summary>
        /// Origin is read each time an event is built, so every DashboardUpdatedDomainEvent carries
        /// the value the context holds at that moment.
        /// </summary>
        private readonly IOriginContext _originContext;
        private readonly IWidgetRepository _widgetRepository;

        public DashboardService(IDashboardRepository dashboardRepository, IWidgetRepository widgetRepository,
                                IEventBus eventBus, IOriginContext originContext,
                                ILicenseRemoteModule licenseRemoteModule)
        {
            _dashboardRepository = dashboardRepository;
            _widgetRepository = widgetRepository;
            _eventBus = eventBus;
            _originContext = originContext;
            _licenseRemoteModule = licenseRemoteModule;
        }

        /// <summary>
        /// Checks the license before the repository is touched, so a refused dashboard is never
        /// added; no event is triggered for a new dashboard.
        /// </summary>
        public void Add(DomainModel.Dashboard.Dashboard newEntity)
        {
            LicenseModel license = _licenseRemoteModule.GetLicenseInfo();
            // The check fails only for a freemium license without a service agreement; a freemium
            // license with a service agreement, or a non-freemium license, lets creation proceed.
            Require.IsFalse<ArgumentNullException<DomainModel.Dashboard.Dashboard>>(!license.IsServiceAgreement
                                                                                    && license.IsFreemium, () =>
                                                                                                            new ArgumentNullException
                                                                                                                <DomainModel.Dashboard.Dashboard>("Dashboard cannot be created with that license"));

            _dashboardRepository.Add(newEntity);
        }

        /// <summary>
        /// The updater sets only Columns, derived from the count just read: a 4-column grid becomes
        /// 5. No widgets move, so the new column is empty.
        /// </summary>
        public void AddColumn(Guid dashboardId)
        {
            DomainModel.Dashboard.Dashboard dashboard = _dashboardRepository.Get(dashboardId);
            DashboardUpdater dashboardUpdater = new DashboardUpdater(dashboardId)
                                                {
                                                    Columns = dashboard.GridColumns + 1
                                                };

            _dashboardRepository.Update(dashboardUpdater);
            _eventBus.Trigger(new DashboardUpdatedDomainEvent(dashboardId, _originContext.Origin));
        }

        /// <summary>
        /// Mirrors AddColumn for rows: a 3-row grid becomes 4, with no widgets moved.
        /// </summary>
        public void AddRow(Guid dashboardId)
        {
            DomainModel.Dashboard.Dashboard dashboard = _dashboardRepository.Get(dashboardId);
            DashboardUpdater dashboardUpdater = new DashboardUpdater(dashboardId)
                                                {
                                                    Rows = dashboard.GridRows + 1
                                                };

            _dashboardRepository.Update(dashboardUpdater);
            _eventBus.Trigger(new DashboardUpdatedDomainEvent(dashboardId, _originContext.Origin));
        }

        /// <summary>
        /// Deletes each shared session through the repository and then empties the loaded
        /// dashboard's Sessions collection; no DashboardUpdatedDomainEvent is triggered.
        /// </summary>
        public void ClearAllSharedDashboardSessions(Guid dashboardId)
        {
            DomainModel.Dashboard.Dashboard dashboard = _dashboardRepository.Get(dashboardId);
            // ToList snapshots the sessions first, so the loop does not enumerate the collection
            // while sessions are being deleted.
            foreach (SharedDashboardSession session in dashboard.Sessions.ToList())
            {
                _dashboardRepository.DeleteSession(session.Id);
            }

            dashboard.Sessions.Clear();
        }

        /// <summary>
        /// Removes a column in three steps: delete the widgets that cover it, move the widgets to
        /// its right one column left, then shrink the grid by one and trigger the event.
        /// </summary>
        public void DeleteColumn(Guid dashboardId, int columnIndex)
        {
            DomainModel.Dashboard.Dashboard dashboard = _dashboardRepository.Get(dashboardId);

            // A grid keeps at least one column; deleting the only column throws before any widget
            // is changed.
            if (dashboard.GridColumns == 1)
            {
                throw new ArgumentException<int>("Can't delete last column!");
            }

            // A widget covers columns Column through Column + Width - 1. A widget at column 2 with
            // width 3 covers 2, 3 and 4, so deleting column 3 removes the whole widget instead of
            // narrowing it.
            foreach (Widget widget in dashboard.Widgets.Where(w => columnIndex >= w.Column && columnIndex < w.Column + w.Width).ToList())
            {
                _widgetRepository.Delete(widget.Id);
            }

            // Shift widgets on the right to the left
            foreach (Widget widget in dashboard.Widgets.Where(w => (w.Column > columnIndex)).OrderBy(w => w.Column).ToList())
            {
                // Only widgets that start right of the deleted index reach this loop, and none of
                // them were deleted above. A widget at column 5 moves to 4 when column 3 goes;
                // widths stay the same.
                WidgetPositionUpdater positionUpdater = new WidgetPositionUpdater(widget.Id)
                                                        {
                                                            Column = widget.Column - 1
                                                        };

                _widgetRepository.Update(positionUpdater);
            }

            // The new count comes from the GridColumns value read at the start, so 4 columns
            // become 3.
            DashboardUpdater dashboardUpdater = new DashboardUpdater(dashboardId)
                                                {
                                                    Columns = dashboard.GridColumns - 1
                                                };

            _dashboardRepository.Update(dashboardUpdater);
            _eventBus.Trigger(new DashboardUpdatedDomainEvent(dashboardId, _originContext.Origin));
        }

        /// <summary>
        /// Same three steps as DeleteColumn, applied to rows and heights: the only row can't be
        /// deleted, covering widgets go, lower widgets move up, and the row count drops by one.
        /// </summary>
        public void DeleteRow(Guid dashboardId, int rowIndex)
        {
            DomainModel.Dashboard.Dashboard dashboard = _dashboardRepository.Get(dashboardId);

            if (dashboard.GridRows == 1)
            {
                throw new ArgumentException<int>("Can't delete last row!");
            }

            // A widget at row 1 with height 2 covers rows 1 and 2, so deleting row 2 removes it.
            foreach (Widget widget in dashboard.Widgets.Where(w => rowIndex >= w.Row && rowIndex < w.Row + w.Height).ToList())
            {
                _widgetRepository.Delete(widget.Id);
            }

            // Flop bottom widgets upwards
            foreach (Widget widget in dashboard.Widgets.Where(w => (w.Row > rowIndex)).OrderBy(w => w.Row).ToList())
            {
                // The same as the column shift: a widget at row 4 moves to row 3 when row 2 is
                // deleted.
                WidgetPositionUpdater positionUpdater = new WidgetPositionUpdater(widget.Id)
                                                        {
                                                            Row = widget.Row - 1
                                                        };

                _widgetRepository.Update(positionUpdater);
            }

            DashboardUpdater dashboardUpdater = new DashboardUpdater(dashboardId)
                                                {
                                                    Rows = dashboard.GridRows - 1
                                                };

            _dashboardRepository.Update(dashboardUpdater);
            _eventBus.Trigger(new DashboardUpdatedDomainEvent(dashboardId, _originContext.Origin));
        }

        public DomainModel.Dashboard.Dashboard Get(Guid id)
        {
            return _dashboardRepository.Get(id);
        }

        /// <summary>
        /// Returns a query ordered by Name that has not been run yet; callers can filter or page it
        /// further before it executes.
        /// </summary>
        public IOrderedQueryable<DomainModel.Dashboard.Dashboard> GetAll()
        {
            return _dashboardRepository.GetAll()
                                       .OrderBy(d => d.Name);
        }

        /// <summary>
        /// Re-applies license limits to every dashboard, taken oldest first by CreationDate. The
        /// oldest dashboard stays usable in both branches; the restricted branch locks widgets and
        /// dashboards, and the other branch clears those locks.
        /// </summary>
        public void LicenseChanged()
        {
            LicenseModel license = _licenseRemoteModule.GetLicenseInfo();
            IOrderedQueryable<DomainModel.Dashboard.Dashboard> dashboards = _dashboardRepository.GetAll()
                .OrderBy(d => d.CreationDate);

            // Same freemium-without-service-agreement test as Add. Nothing happens in this branch
            // when no dashboards exist.
            if (!license.IsServiceAgreement && license.IsFreemium)
            {
                if (dashboards.Any())
                {
                    DomainModel.Dashboard.Dashboard firstDashboard = dashboards.First();

                    // Widgets are ordered by Id, and all but the first three are locked: with 5
                    // widgets, the 4th and 5th by Id are locked. The event for this dashboard is
                    // triggered even when it has three widgets or fewer.
                    foreach (Widget widget in firstDashboard.Widgets.OrderBy(w => w.Id).Skip(3).ToList())
                    {
                        widget.Locked = true;
                    }

                    _eventBus.Trigger(new DashboardUpdatedDomainEvent(firstDashboard.Id, _originContext.Origin));
                    // Every dashboard after the oldest is locked in full, with one event each.
                    foreach (DomainModel.Dashboard.Dashboard dashboard in dashboards.Skip(1).ToList())
                    {
                        dashboard.Locked = true;
                        _eventBus.Trigger(new DashboardUpdatedDomainEvent(dashboard.Id, _originContext.Origin));
                    }
                }
            }
            else
            {
                // This is the oldest dashboard, matching the one kept open in the restricted
                // branch; it is the only dashboard whose widgets get unlocked here.
                DomainModel.Dashboard.Dashboard lastDashboard = dashboards.FirstOrDefault();

                if (lastDashboard != null)
                {
                    foreach (Widget widget in lastDashboard.Widgets.Where(w => w.Locked).ToList())
                    {
                        widget.Locked = false;
                    }

                    _eventBus.Trigger(new DashboardUpdatedDomainEvent(lastDashboard.Id, _originContext.Origin));
                }

                // Only dashboards that are currently locked are unlocked and get an event;
                // unlocked ones are left alone.
                foreach (DomainModel.Dashboard.Dashboard dashboard in dashboards.Where(d => d.Locked).ToList())
                {
                    dashboard.Locked = false;
                    _eventBus.Trigger(new DashboardUpdatedDomainEvent(dashboard.Id, _originContext.Origin));
                }
            }
        }

        /// <summary>
        /// Applies a caller-built updater and announces it using the updater's own Id. No checks
        /// are made on grid size or widgets here.
        /// </summary>
        public void UpdateDashboard(DashboardUpdater updater)
        {
            _dashboardRepository.Update(updater);
            _eventBus.Trigger(new DashboardUpdatedDomainEvent(updater.Id, _originContext.Origin));
        }
    }
}
