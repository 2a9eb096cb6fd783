/*
 * Supplies the events viewer widget with its alert list. It first refuses locked dashboards and
 * unknown maps. It then filters events to the widget's chosen importances and, when a map is set,
 * to devices on that map. The filtered events are ordered, cut to the first ten and projected into
 * items with parsed enums and a device model. A null ordering falls back to a default
 * AlertsGeneratedOrdering; any other non-null ordering must be that type, or the cast throws.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;
using Tallarel.SecurityDashboard.nVision.Proxy.Ordering.AlertsGenerated;
using Tallarel.SecurityDashboard.nVision.Proxy.Views;
using Tallarel.SecurityDashboard.Shared.Extensions;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations;
using Tallarel.SecurityDashboard.Shared.Network;


namespace Tallarel.SecurityDashboard.nVision.Proxy.Data;

public class AlertsGeneratedWidgetDataService : IWidgetDataService<EventsViewerWidget>
{
    private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;
    private readonly INVisionEventsContext _nVisionEventsContext;

    public AlertsGeneratedWidgetDataService(
        INVisionEventsContext nVisionEventsContext,
        IDevicesAtlasTreeService devicesAtlasTreeService)
    {
        _nVisionEventsContext = nVisionEventsContext;
        _devicesAtlasTreeService = devicesAtlasTreeService;
    }

    public object GetData(EventsViewerWidget widget, object ordering)
    {
        Require.IsFalse(
            widget.Dashboard.Locked,
            () => new DashboardLockedException());

        // In DevicesAtlasTreeService a null MapId passes this check only when the tree holds a
        // node typed "atlas".
        Require.IsTrue(
             _devicesAtlasTreeService.CheckIfMapExists(widget.MapId),
            () => new MapNotFoundException(widget.MapId));

        AlertsGeneratedOrdering alertsGeneratedOrdering = null;

        if(ordering == null)
        {
            alertsGeneratedOrdering = new AlertsGeneratedOrdering();
        }
        else
        {
            alertsGeneratedOrdering = (AlertsGeneratedOrdering)ordering;
        }

        // Importances are turned into the lowercase strings stored on events; an importance
        // missing from the mapping throws KeyNotFoundException. An empty list matches no events.
        var includedEventImportances = widget.IncludedEventImportances.Select(x => ImportanceMappingHelper.EventImportanceMapping[x]).ToArray();
        var alerts = _nVisionEventsContext.NVisionEvents.Where(a => includedEventImportances.Contains(a.Importance));

        if (widget.MapId != null)
        {
            alerts = alerts.Where(d => d.Device.Maps.Any(m => m.MapId == widget.MapId.Value));
        }

        // Ordering comes before Take so that the ten kept rows are the first ten by that order.
        alerts = alertsGeneratedOrdering.AsOrder().Order(alerts);
        // ToList runs the query with Device loaded; the projection after it runs in memory, where
        // ParseEnum and the DeviceModel constructor can execute. A null Description becomes empty
        // to fit [Required].
        return alerts.Take(10).Include(x => x.Device).ToList().Select(x => new AlertsGeneratedWidgetItem
        {
            Id = x.Id,
            Importance = x.Importance.ParseEnum<EventImportance>(),
            Status = x.Status.ParseEnum<AlertStatus>(),
            Description = x.Description ?? String.Empty,
            StartTime = x.StartTime,
            EndTime = x.EndTime,
            Device = new DeviceModel(x.Device)
        }).ToArray();
    }

    public class AlertsGeneratedWidgetItem
    {
        [Required]
        public int Id { get; set; }

        [Required]
        public EventImportance Importance { get; set; }

        [Required]
        public AlertStatus Status { get; set; }

        [Required]
        public string Description { get; set; }

        [Required]
        public DateTime StartTime { get; set; }

        public DateTime? EndTime { get; set; }

        [Required]
        public DeviceModel Device { get; set; }
    }
}
