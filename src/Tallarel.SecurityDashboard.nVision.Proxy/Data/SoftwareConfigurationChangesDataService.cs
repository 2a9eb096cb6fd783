/*
 * Returns up to ten software install or uninstall events for a map. GetData runs the license test
 * and the map-existence check, then turns the widget's SoftwareEvent into the lowercase filter key
 * passed to the changes context. It applies the caller's ordering, or a default one, to the query,
 * takes ten rows and converts them to SoftwareChanges. Because ordering is applied before the
 * limit, the ten rows are the first ten under that ordering.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Query;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;
using Tallarel.SecurityDashboard.nVision.Proxy.Ordering.SoftwareConfigurationChanges;
using Tallarel.SecurityDashboard.nVision.Proxy.Views;
using Tallarel.SecurityDashboard.Shared.Extensions;
using Tallarel.SecurityDashboard.Shared.Network;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data
{
    public class SoftwareConfigurationChangesDataService : BaseWidgetDataService,
        IWidgetDataService<SoftwareConfigurationChangesWidget>
    {
        private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;

        private readonly ISoftwareChangesContext _softwareChangesContext;

        public SoftwareConfigurationChangesDataService(ISoftwareChangesContext softwareChangesContext,
            IDevicesAtlasTreeService devicesAtlasTreeService, IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _softwareChangesContext = softwareChangesContext;
            _devicesAtlasTreeService = devicesAtlasTreeService;
        }

        public object GetData(SoftwareConfigurationChangesWidget widget, object ordering)
        {
            TestLicense(widget);

            Require.IsTrue<MapNotFoundException>(_devicesAtlasTreeService.CheckIfMapExists(widget.MapId),
                () => new MapNotFoundException(widget.MapId));

            string wType;
            // Maps each enum value to its query key; for example, Installed becomes "installed".
            // Any other value, such as an undefined number cast to the enum, throws
            // ArgumentOutOfRangeException before the context is queried.
            switch (widget.SoftwareEvent)
            {
                case SoftwareEvent.All:
                    wType = "all";
                    break;
                case SoftwareEvent.Installed:
                    wType = "installed";
                    break;
                case SoftwareEvent.Uninstalled:
                    wType = "uninstalled";
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            var query = _softwareChangesContext.GetSoftwareChanges(widget.MapId, wType);
            SoftwareConfigurationChangesOrdering order = null;
            // A null ordering falls back to a default-constructed
            // SoftwareConfigurationChangesOrdering. A non-null object of any other type makes the
            // cast throw InvalidCastException.
            if (ordering == null)
            {
                order = new SoftwareConfigurationChangesOrdering();
            }
            else
            {
                order = (SoftwareConfigurationChangesOrdering)ordering;
            }

            query = order.AsOrder().Order(query);
            // ToArray fetches at most ten rows. The projection then parses the Action and Severity
            // strings into SoftwareAction and EventSeverity and replaces null Application,
            // DeviceIp and DeviceName with empty strings.
            return query.Take(10).ToArray().Select(x =>
                    new SoftwareChanges
                    {
                        Id = x.Id,
                        Action = x.Action.ParseEnum<SoftwareAction>(),
                        Application = x.Application ?? string.Empty,
                        DeviceIp = x.DeviceIp ?? string.Empty,
                        DeviceName = x.DeviceName ?? string.Empty,
                        Severity = x.Severity.ParseEnum<EventSeverity>(),
                        StartTime = x.StartTime,
                    })
                .ToArray();
        }
        public class SoftwareChanges
        {
            [Required] public int Id { get; set; }

            [Required] public SoftwareAction Action { get; set; }

            [Required] public string Application { get; set; }

            [Required] public string DeviceIp { get; set; }

            [Required] public string DeviceName { get; set; }

            [Required] public EventSeverity Severity { get; set; }

            [Required] public DateTime StartTime { get; set; }
        }
    }
}
