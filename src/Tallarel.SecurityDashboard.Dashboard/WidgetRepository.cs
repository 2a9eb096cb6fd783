/*
 * Stores, finds, checks and edits dashboard widgets through an injected widget context. All reads
 * go through GetAll, which hides widgets whose dashboard is deleted, so Get, Delete and both
 * Update methods throw NotFoundException for such widgets. Add and the position Update keep the
 * dashboard grid rules: indices inside the grid, a free cell and spare capacity, with deleted or
 * locked dashboards refused. The settings Update changes the label, then dispatches on the runtime
 * updater type to one private overload per widget type and stamps LastUpdateDateTime in UTC. Most
 * overloads copy only the properties whose NeedsUpdate is set, and a few also clear settings the
 * new filter or statistic type does not use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.SmartTime;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;
using DataGuard = Tallarel.SecurityDashboard.Shared.DataGuard;
using Helpdesk = Tallarel.SecurityDashboard.Shared.Helpdesk;
using Network = Tallarel.SecurityDashboard.Shared.Network;

namespace Tallarel.SecurityDashboard.Dashboard
{
    /// <summary>
    /// None of these methods saves anything. They only change the context's Widgets set and the
    /// widget objects they load.
    /// </summary>
    public class WidgetRepository : IWidgetRepository
    {
        /// <summary>
        /// Its Widgets set backs every query and every Add and Remove call below.
        /// </summary>
        private readonly IWidgetContext _widgetContext;

        public WidgetRepository(IWidgetContext widgetContext)
        {
            _widgetContext = widgetContext;
        }

        /// <summary>
        /// Checks a new widget against its dashboard and then adds it to the context. The checks
        /// run in order, and the first one that fails throws the ArgumentException built by its
        /// lambda, so nothing is added. newEntity.Dashboard and its Widgets must be loaded, because
        /// every check reads them.
        /// </summary>
        public void Add(Widget newEntity)
        {
            Require.IsFalse(newEntity.Dashboard.Deleted, () => new ArgumentException<Widget>("Can't add widget to deleted dashboard!"));
            Require.IsFalse(newEntity.Dashboard.Locked, () => new ArgumentException<Widget>("Can't add widget to hidden dashboard!"));
            // Column must satisfy 0 <= Column < GridColumns. With GridColumns 4, columns 0 to 3
            // pass, while 4 and -1 are rejected.
            Require.IsTrue(
                newEntity.Dashboard.GridColumns > newEntity.Column && !(newEntity.Column < 0),
                () => new ArgumentException<Widget>("Column index out of range!"));

            // Rows follow the same rule against GridRows.
            Require.IsTrue(
                newEntity.Dashboard.GridRows > newEntity.Row && !(newEntity.Row < 0),
                () => new ArgumentException<Widget>("Row index out of range!"));

            // The grid must have more cells than the dashboard already holds widgets. A 4 by 3
            // grid has 12 cells, so a dashboard holding 11 widgets accepts one more and one
            // holding 12 rejects it.
            Require.IsTrue((newEntity.Dashboard.GridColumns * newEntity.Dashboard.GridRows) > newEntity.Dashboard.Widgets.Count, () => new ArgumentException<Widget>("Can't add widget to full dashboard!"));
            // Only each existing widget's Column and Row are compared, and Width and Height are
            // not read. With a widget already at column 1, row 0, a new widget at 1,0 is rejected
            // and one at 2,0 passes.
            Require.IsFalse(newEntity.Dashboard.Widgets.Any(w => w.Column == newEntity.Column && w.Row == newEntity.Row), () => new ArgumentException<Widget>("Can't add widget to taken cell dashboard!"));
            _widgetContext.Widgets.Add(newEntity);
        }

        /// <summary>
        /// The lookup goes through Get, so an unknown id, or a widget on a deleted dashboard,
        /// throws NotFoundException before anything is removed.
        /// </summary>
        public void Delete(Guid pkey)
        {
            var widget = Get(pkey);
            _widgetContext.Widgets.Remove(widget);
        }

        /// <summary>
        /// SingleOrDefault returns null when no visible widget has the id, and the null-coalescing
        /// throw turns that into NotFoundException. If more than one widget matched,
        /// SingleOrDefault itself would throw InvalidOperationException.
        /// </summary>
        public Widget Get(Guid pkey)
        {
            return GetAll().SingleOrDefault(w => w.Id == pkey) ?? throw new NotFoundException<Widget>(pkey);
        }

        /// <summary>
        /// Returns a lazily evaluated query that leaves out widgets whose dashboard is flagged
        /// Deleted. Every other read in this class builds on it.
        /// </summary>
        public IQueryable<Widget> GetAll()
        {
            return _widgetContext.Widgets.Where(w => !w.Dashboard.Deleted);
        }


        /// <summary>
        /// Moves an existing widget within its dashboard's grid. Column and Row are applied only
        /// when their NeedsUpdate is set, each after its own range check, and the final position is
        /// then checked against the other widgets. Both Column and Row are read without null
        /// checks, so the updater must carry both. If a later check throws, any column or row
        /// already assigned stays changed on the widget object.
        /// </summary>
        public void Update(WidgetPositionUpdater positionUpdater)
        {
            var widget = Get(positionUpdater.Id);
            var dashboard = widget.Dashboard;

            // Get has already filtered out widgets on deleted dashboards, so in practice only the
            // Locked test can reject here.
            Require.IsFalse(dashboard.Deleted, () => new ArgumentException<Widget>("Can't add widget to deleted dashboard!"));
            Require.IsFalse(dashboard.Locked, () => new ArgumentException<Widget>("Can't add widget to hidden dashboard!"));

            if (positionUpdater.Column.NeedsUpdate)
            {
                // This is the same 0 <= value < GridColumns rule as in Add, applied to the
                // updater's int conversion.
                Require.IsTrue(
                    dashboard.GridColumns > (int) positionUpdater.Column && !((int) positionUpdater.Column < 0),
                    () => new ArgumentException<Widget>("Column index out of range!"));
                widget.Column = (int) positionUpdater.Column;
            }

            if (positionUpdater.Row.NeedsUpdate)
            {
                Require.IsTrue(
                    dashboard.GridRows > (int) positionUpdater.Row && !((int) positionUpdater.Row < 0),
                    () => new ArgumentException<Widget>("Row index out of range!"));
                widget.Row = (int) positionUpdater.Row;
            }

            // The count includes the widget being moved. On a 2 by 2 grid holding 4 widgets, 4 > 4
            // fails, so no widget on that dashboard can be repositioned.
            Require.IsTrue((dashboard.GridColumns * dashboard.GridRows) > dashboard.Widgets.Count,
                () => new ArgumentException<Widget>("Can't add widget to full dashboard!"));

            // The validator gets the grid size and every other widget on the dashboard. Leaving
            // the moved widget out by Id keeps it from colliding with its own old position.
            var positionValidator = new WidgetPositionValidator(dashboard.GridColumns, dashboard.GridRows, dashboard.Widgets.Where(w => w.Id != widget.Id).ToList());

            // Unlike Add, this check also passes the widget's Width and Height, together with the
            // column and row as they stand after the assignments above.
            Require.IsTrue(
                positionValidator.IsEmpty(widget.Column, widget.Row, widget.Width, widget.Height),
                () => new ArgumentException<Widget>("Can't add widget to taken cell  dashboard!"));

            // The timestamp is set only after every check has passed.
            widget.LastUpdateDateTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Applies a tile's label and the settings of its type through the per-type overloads
        /// below.
        /// </summary>
        public void Update(BaseWidgetUpdater updater)
        {
            // An unknown id throws NotFoundException here, before anything changes.
            var widget = Get(updater.Id);

            // Every updater carries a label, and it is applied before the type-specific part.
            if (updater.Label.NeedsUpdate)
            {
                widget.Label = updater.Label.NewValue;
            }

            // The first matching case wins. The widget is cast to the type paired with the
            // updater, so an updater that does not match the stored widget's type throws
            // InvalidCastException, after the label has already changed. An updater type not
            // listed here changes only the label and the timestamp.
            switch (updater)
            {
                case EventsViewerWidgetUpdater u: Update((DomainModel.Dashboard.Network.EventsViewerWidget) widget, u); break;
                case RecentlyDetectedDevicesWidgetUpdater u: Update((RecentlyDetectedDevicesWidget) widget, u); break;
                case CounterWidgetUpdater u: Update((DomainModel.Dashboard.Network.CounterWidget) widget, u); break;
                case ServiceResponseTimeWidgetUpdater u: Update((ServiceResponseTimeWidget) widget, u); break;
                case MapWidgetUpdater u: Update((MapWidget) widget, u); break;
                case ViolationRegistryWidgetUpdater u: Update((ViolationRegistryWidget) widget, u); break;
                case HardwareConfigurationChangesWidgetUpdater u: Update((HardwareConfigurationChangesWidget) widget, u); break;
                case SoftwareConfigurationChangesWidgetUpdater u: Update((SoftwareConfigurationChangesWidget) widget, u); break;
                case ResourcesChangesWidgetUpdater u: Update((ResourcesChangesWidget) widget, u); break;
                case WebsitesRankingWidgetUpdater u: Update((WebsitesVisitsRankingWidget) widget, u); break;
                case ApplicationsUsageByActivityTimeRankingWidgetUpdater u: Update((ApplicationsUsageByActivityTimeRankingWidget) widget, u); break;
                case ApplicationsUsageByTotalTimeRankingWidgetUpdater u: Update((ApplicationsUsageByTotalTimeRankingWidget) widget, u); break;
                case PrintingRankingWidgetUpdater u: Update((PrintingRankingWidget) widget, u); break;
                case NetworkUsageRankingWidgetUpdater u: Update((NetworkUsageRankingWidget) widget, u); break;
                case UpdateUnclosedTicketsStatisticsWidgetUpdater u: Update((UnclosedTicketsStatisticsWidget) widget, u); break;
                case BaseDataGuardWidgetUpdater u: Update((BaseDataGuardWidget) widget, u); break;
                case RecentFileOperationsWidgetUpdater u: Update((RecentFileOperationsWidget) widget, u); break;
                case RecentlyConnectedDevicesWidgetUpdater u: Update((RecentlyConnectedDevicesWidget) widget, u); break;
                case UnproductiveTimeRankingWidgetUpdater u: Update((UnproductiveTimeRankingWidget) widget, u); break;
                case ProductivityRankingWidgetUpdater u: Update((ProductivityRankingWidget) widget, u); break;
                case SlaWidgetUpdater u: Update((BaseSlaWidget) widget, u); break;
            }

            // The timestamp is stamped on every settings update, even when no property was
            // flagged.
            widget.LastUpdateDateTime = DateTime.UtcNow;
        }

        private void Update(Tallarel.SecurityDashboard.DomainModel.Dashboard.Network.EventsViewerWidget widget, EventsViewerWidgetUpdater updater)
        {
            if (updater.Importance.NeedsUpdate)
            {
                widget.IncludedEventImportances = updater.Importance.NewValue;
            }

            if (updater.MapId.NeedsUpdate)
            {
                widget.MapId = updater.MapId;
            }
        }

        private void Update(RecentlyDetectedDevicesWidget widget, RecentlyDetectedDevicesWidgetUpdater updater)
        {
            if (updater.MapId.NeedsUpdate)
            {
                widget.MapId = updater.MapId;
            }
        }
        
        /// <summary>
        /// Each of the three properties is copied on its own, so a request can change only the
        /// display range and keep the device and counter.
        /// </summary>
        private void Update(Tallarel.SecurityDashboard.DomainModel.Dashboard.Network.CounterWidget widget, CounterWidgetUpdater updater)
        {
            if (updater.DeviceId.NeedsUpdate)
            {
                widget.DeviceId = updater.DeviceId.NewValue;
            }
            if (updater.DeviceCounterId.NeedsUpdate)
            {
                widget.DeviceCounterId = updater.DeviceCounterId.NewValue;
            }
            if (updater.DisplayRange.NeedsUpdate)
            {
                widget.DisplayRange = updater.DisplayRange.NewValue;
            }
        }

        private void Update(ServiceResponseTimeWidget widget, ServiceResponseTimeWidgetUpdater updater)
        {
            if (updater.DeviceId.NeedsUpdate)
            {
                widget.DeviceId = updater.DeviceId.NewValue;
            }
            if (updater.ServiceId.NeedsUpdate)
            {
                widget.ServiceId = updater.ServiceId.NewValue;
            }
            if (updater.DisplayRange.NeedsUpdate)
            {
                widget.DisplayRange = updater.DisplayRange.NewValue;
            }
        }
        
        private void Update(MapWidget widget, MapWidgetUpdater updater)
        {
            if (updater.MapId.NeedsUpdate)
            {
                widget.MapId = updater.MapId.NewValue;
            }
        }

        private void Update(ViolationRegistryWidget widget, ViolationRegistryWidgetUpdater updater)
        {
            if (updater.GroupType.NeedsUpdate)
            {
                widget.GroupType = updater.GroupType.NewValue;
            }
            if (updater.GroupId.NeedsUpdate)
            {
                widget.GroupId = updater.GroupId.NewValue;
            }
        }
        
        private void Update(HardwareConfigurationChangesWidget widget, HardwareConfigurationChangesWidgetUpdater updater)
        {
            if (updater.MapId.NeedsUpdate)
            {
                widget.MapId = updater.MapId.NewValue;
            }
            
            if (updater.HardwareResourcesChangeGroupIds.NeedsUpdate)
            {
                widget.HardwareResourcesChangeGroupIds = updater.HardwareResourcesChangeGroupIds.NewValue;
            }
        }
        
        private void Update(SoftwareConfigurationChangesWidget widget, SoftwareConfigurationChangesWidgetUpdater updater)
        {
            if (updater.MapId.NeedsUpdate)
            {
                widget.MapId = updater.MapId;
            }
            
            if (updater.SoftwareAuditStatus.NeedsUpdate)
            {
                widget.SoftwareAuditStatus = updater.SoftwareAuditStatus.NewValue;
            }
            
            if (updater.SoftwareEvent.NeedsUpdate)
            {
                widget.SoftwareEvent = updater.SoftwareEvent.NewValue;
            }
        }
        
        private void Update(ResourcesChangesWidget widget, ResourcesChangesWidgetUpdater updater)
        {
            if (updater.MapId.NeedsUpdate)
            {
                widget.MapId = updater.MapId.NewValue;
            }
        }

        private void Update(WebsitesVisitsRankingWidget widget, WebsitesRankingWidgetUpdater updater)
        {
            if (updater.WebsiteCategory.NeedsUpdate)
            {
                widget.WebsiteCategory = updater.WebsiteCategory.NewValue;
            }
            if (updater.GroupType.NeedsUpdate)
            {
                widget.GroupType = updater.GroupType.NewValue;
            }
            if (updater.GroupId.NeedsUpdate)
            {
                widget.GroupId = updater.GroupId;
            }
        }

        private void Update(ApplicationsUsageByActivityTimeRankingWidget widget,
            ApplicationsUsageByActivityTimeRankingWidgetUpdater updater)
        {
            if (updater.ApplicationCategory.NeedsUpdate)
            {
                widget.ApplicationCategory = updater.ApplicationCategory.NewValue;
            }
            if (updater.GroupType.NeedsUpdate)
            {
                widget.GroupType = updater.GroupType.NewValue;
            }
            if (updater.GroupId.NeedsUpdate)
            {
                widget.GroupId = updater.GroupId.NewValue;
            }
        }

        private void Update(ApplicationsUsageByTotalTimeRankingWidget widget,
            ApplicationsUsageByTotalTimeRankingWidgetUpdater updater)
        {
            if (updater.ApplicationCategory.NeedsUpdate)
            {
                widget.ApplicationCategory = updater.ApplicationCategory.NewValue;
            }
            if (updater.GroupType.NeedsUpdate)
            {
                widget.GroupType = updater.GroupType.NewValue;
            }
            if (updater.GroupId.NeedsUpdate)
            {
                widget.GroupId = updater.GroupId.NewValue;
            }
        }

        private void Update(PrintingRankingWidget widget, PrintingRankingWidgetUpdater updater)
        {
            if (updater.GroupType.NeedsUpdate)
            {
                widget.GroupType = updater.GroupType.NewValue;
            }
            if (updater.GroupId.NeedsUpdate)
            {
                widget.GroupId = updater.GroupId.NewValue;
            }
        }

        private void Update(NetworkUsageRankingWidget widget, NetworkUsageRankingWidgetUpdater updater)
        {
            if (updater.GroupType.NeedsUpdate)
            {
                widget.GroupType = updater.GroupType.NewValue;
            }
            if (updater.GroupId.NeedsUpdate)
            {
                widget.GroupId = updater.GroupId.NewValue;
            }
            if (updater.SortingColumn.NeedsUpdate)
            {
                widget.SortingColumn = updater.SortingColumn.NewValue;
            }
        }

        private void Update(UnclosedTicketsStatisticsWidget widget, UpdateUnclosedTicketsStatisticsWidgetUpdater updater)
        {
            // StatisticType is assigned first because the branch below reads the widget's value. A
            // request that switches to Category and sends category ids in the same call therefore
            // keeps those ids.
            if (updater.StatisticType.NeedsUpdate)
            {
                widget.StatisticType = updater.StatisticType.NewValue;
            }
            if (updater.CategoryFilter.NeedsUpdate)
            {
                widget.CategoryFilter = updater.CategoryFilter;
            }
            // Category filtering applies only to the Category statistic. Any other statistic type clears the
            // included categories, whether or not new ones were sent.
            if (widget.StatisticType == DomainModel.Dashboard.Helpdesk.UnclosedTicketsStatisticType.Category)
            {
                // Under Category, the ids are replaced only when sent, otherwise the previous
                // categories stay.
                if (updater.CategoryIds.NeedsUpdate)
                {
                    widget.IncludedCategories = updater.CategoryIds.NewValue;
                }
            }
            else
            {
                widget.IncludedCategories = new Guid[] { };
            }
        }

        /// <summary>
        /// Every BaseDataGuardWidgetUpdater is routed here with the widget cast to
        /// BaseDataGuardWidget, so any widget class derived from it is accepted.
        /// </summary>
        private void Update(BaseDataGuardWidget widget, BaseDataGuardWidgetUpdater updater)
        {
            if (updater.MapId.NeedsUpdate)
            {
                widget.MapId = updater.MapId.NewValue;
            }

            if (updater.SortField.NeedsUpdate)
            {
                widget.SortField = updater.SortField.NewValue;
            }
        }

        private void Update(RecentFileOperationsWidget widget, RecentFileOperationsWidgetUpdater updater)
        {
            // FilterType is applied first so both branches below act on the new filter.
            if (updater.FilterType.NeedsUpdate)
            {
                widget.FilterType = updater.FilterType;
            }

            // Group settings are kept only under the Group filter. Switching from Group to Map
            // sets GroupType and GroupId to empty strings and applies a sent MapId, and switching
            // back to Group later does not restore the old group.
            if (widget.FilterType == DomainModel.Dashboard.DataGuard.FilterType.Group)
            {
                if (updater.GroupType.NeedsUpdate)
                {
                    widget.GroupType = updater.GroupType.NewValue;
                }
                if (updater.GroupId.NeedsUpdate)
                {
                    widget.GroupId = updater.GroupId.NewValue;
                }
            }
            else
            {
                // These are cleared even when the updater sent group values.
                widget.GroupType = string.Empty;
                widget.GroupId = string.Empty;
            }

            // The map id is kept only under the Map filter and is set to null for any other
            // filter type.
            if (widget.FilterType == DomainModel.Dashboard.DataGuard.FilterType.Map)
            {
                if (updater.MapId.NeedsUpdate)
                {
                    widget.MapId = updater.MapId.NewValue;
                }
            }
            else
            {
                widget.MapId = null;
            }

            // The remaining settings apply under every filter type.
            if (updater.FileOperation.NeedsUpdate)
            {
                widget.IncludedFileOperations = updater.FileOperation.NewValue;
            }

            if (updater.DeviceTrustLevel.NeedsUpdate)
            {
                widget.DeviceTrustLevel = updater.DeviceTrustLevel.NewValue;
            }
            if (updater.DeviceTypes.NeedsUpdate)
            {
                widget.IncludedDeviceTypes = updater.DeviceTypes.NewValue;
            }
        }

        /// <summary>
        /// Follows the same filter rules as the file-operations overload, but has no file-operation
        /// setting.
        /// </summary>
        private void Update(RecentlyConnectedDevicesWidget widget, RecentlyConnectedDevicesWidgetUpdater updater)
        {
            if (updater.FilterType.NeedsUpdate)
            {
                // Assigned before the branches below so they see the new filter.
                widget.FilterType = updater.FilterType;
            }

            // Same rules as RecentFileOperationsWidget. Group settings survive only under the
            // Group filter, and the map id only under the Map filter.
            if (widget.FilterType == DomainModel.Dashboard.DataGuard.FilterType.Group)
            {
                if (updater.GroupType.NeedsUpdate)
                {
                    widget.GroupType = updater.GroupType.NewValue;
                }
                if (updater.GroupId.NeedsUpdate)
                {
                    widget.GroupId = updater.GroupId.NewValue;
                }
            }
            else
            {
                widget.GroupType = string.Empty;
                widget.GroupId = string.Empty;
            }

            if (widget.FilterType == DomainModel.Dashboard.DataGuard.FilterType.Map)
            {
                if (updater.MapId.NeedsUpdate)
                {
                    widget.MapId = updater.MapId.NewValue;
                }
            }
            else
            {
                widget.MapId = null;
            }
            
            // Like the filter type itself, these two settings are applied whatever the filter is.
            if (updater.DeviceTrustLevel.NeedsUpdate)
            {
                widget.DeviceTrustLevel = updater.DeviceTrustLevel.NewValue;
            }
            if (updater.DeviceTypes.NeedsUpdate)
            {
                widget.IncludedDeviceTypes = updater.DeviceTypes.NewValue;
            }
        }

        private void Update(UnproductiveTimeRankingWidget widget, UnproductiveTimeRankingWidgetUpdater updater)
        {
            if (updater.GroupId.NeedsUpdate)
            {
                // .Value unwraps the new id, so an update flagged with a null value throws here
                // instead of storing null.
                widget.GroupId = updater.GroupId.NewValue.Value;
            }
        }

        private void Update(ProductivityRankingWidget widget, ProductivityRankingWidgetUpdater updater)
        {
            if (updater.GroupId.NeedsUpdate)
            {
                // Same unwrapping as above, so a flagged null id throws before ProductivitySorting
                // is looked at.
                widget.GroupId = updater.GroupId.NewValue.Value;
            }
            if (updater.ProductivitySorting.NeedsUpdate)
            {
                widget.ProductivitySorting = updater.ProductivitySorting;
            }
        }

        /// <summary>
        /// Every SlaWidgetUpdater is routed here with the widget cast to BaseSlaWidget, so any
        /// widget type derived from it takes this update. The two properties are copied on their
        /// own.
        /// </summary>
        private void Update(BaseSlaWidget widget, SlaWidgetUpdater updater)
        {
            if (updater.TimeResolveType.NeedsUpdate)
            {
                widget.TimeResolveType = updater.TimeResolveType.NewValue;
            }
            if (updater.DataTimeColumnMode.NeedsUpdate)
            {
                widget.DataTimeColumnMode = updater.DataTimeColumnMode.NewValue;
            }
        }
    }

    /// <summary>
    /// Carries an optional column and row change for Update(WidgetPositionUpdater), and Id selects
    /// the widget to move.
    /// </summary>
    public class WidgetPositionUpdater : IEntityUpdater<Guid, Widget>
    {

        /// <summary>
        /// Sets only Id. Column and Row stay null until assigned, and Update reads both, so both
        /// must be set before the call.
        /// </summary>
        public WidgetPositionUpdater(Guid id)
        {
            Id = id;
        }

        /// <summary>
        /// Leaves every property at its default, so all three must be assigned afterwards.
        /// </summary>
        public WidgetPositionUpdater()
        {
            
        }

        /// <summary>
        /// Update applies it only when NeedsUpdate is set, and then uses its int conversion for
        /// both the range check and the assignment.
        /// </summary>
        public Tallarel.Vision.Web.PropertyUpdater.PropertyUpdater<int> Column
        {
            get; set;
        }

        public Guid Id
        {
            get; set;
        }

        public Tallarel.Vision.Web.PropertyUpdater.PropertyUpdater<int> Row
        {
            get; set;
        }
    }
}
