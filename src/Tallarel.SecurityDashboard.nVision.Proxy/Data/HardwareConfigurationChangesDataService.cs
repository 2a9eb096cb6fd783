/*
 * Builds the data for the hardware configuration changes widget. After the license check and a
 * check through the atlas tree service that the map exists, it asks the hardware changes context
 * for the map's changes in the selected resource groups. It orders those changes and returns the
 * first ten as HardwareChanges rows. Null text fields become empty strings, so each row meets its
 * [Required] properties.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;
using Tallarel.SecurityDashboard.nVision.Proxy.Ordering.HardwareConfigurationChanges;
using Tallarel.SecurityDashboard.nVision.Proxy.Views;
using Tallarel.SecurityDashboard.Shared.Extensions;
using Tallarel.SecurityDashboard.Shared.Network;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data
{
    public class HardwareConfigurationChangesDataService : BaseWidgetDataService, IWidgetDataService<HardwareConfigurationChangesWidget>
    {
        private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;
        private readonly IHardwareChangesContext _hardwareChangesContext;

        public HardwareConfigurationChangesDataService(IHardwareChangesContext hardwareChangesContext, IDevicesAtlasTreeService devicesAtlasTreeService, IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _hardwareChangesContext = hardwareChangesContext;
            _devicesAtlasTreeService = devicesAtlasTreeService;
        }

        public object GetData(HardwareConfigurationChangesWidget widget, object ordering)
        {
            TestLicense(widget);
            Require.IsTrue(_devicesAtlasTreeService.CheckIfMapExists(widget.MapId), () => new MapNotFoundException(widget.MapId));
            // Group ids are passed to the context as their integer enum values.
            var resourceChangeTypes = widget.HardwareResourcesChangeGroupIds.Select(x => (int) x).ToArray();
            HardwareConfigurationChangesOrdering config;
            // A null ordering from the caller means the default
            // HardwareConfigurationChangesOrdering is used. Any other ordering object must be that
            // type, or the cast throws InvalidCastException.
            if (ordering == null)
            {
                config = new HardwareConfigurationChangesOrdering();
            }
            else
            {
                config = (HardwareConfigurationChangesOrdering)ordering;
            }


            var result = _hardwareChangesContext.GetHardwareChanges(widget.MapId, resourceChangeTypes);
            result = config.AsOrder().Order(result);

            // Ordering runs before Take, so the rows are the first ten in the chosen order.
            // ToArray runs the fetch, while the projection is deferred until the caller enumerates
            // the result.
            return result.Take(10).ToArray().Select(x => new HardwareChanges
            {
                Id = x.Id,
                Change = x.Change ?? string.Empty,
                DeviceIp = x.DeviceIp ?? string.Empty,
                DeviceName = x.DeviceName ?? string.Empty,
                Severity = x.Severity.ParseEnum<EventSeverity>(),
                StartTime = x.StartTime
            });
        }

        /// <summary>
        /// Response row for one change; every property carries [Required].
        /// </summary>
        public class HardwareChanges
        {
            [Required]
            public int Id { get; set; }
            [Required]
            public string Change { get; set; }
            [Required]
            public string DeviceIp { get; set; }
            [Required]
            public string DeviceName { get; set; }
            [Required]
            public EventSeverity Severity { get; set; }
            [Required]
            public DateTime StartTime { get; set; }
        }
    }
}
