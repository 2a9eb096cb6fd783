/*
 * Reduces per-column directions for hardware changes to one order. The first column not set to
 * None wins, checked in the order Change, DeviceName, Severity, then StartTime.
 */
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Ordering.HardwareConfigurationChanges
{
    public class HardwareConfigurationChangesOrdering : IOrdering<Tallarel.SecurityDashboard.DomainModel.nVision.HardwareChanges>
    {
        public OrderDirection Change { get; set; }

        public OrderDirection DeviceName { get; set; }

        public OrderDirection Severity { get; set; }

        public OrderDirection StartTime { get; set; }

        public IOrder<Tallarel.SecurityDashboard.DomainModel.nVision.HardwareChanges> AsOrder()
        {
            // Example: Change None, Severity Asc and StartTime Desc yield Severity ascending, and
            // StartTime is never consulted. Any direction other than Asc maps to descending.
            if (Change != OrderDirection.None)
            {
                return new HardwareConfigurationChangesChangeOrder(Change == OrderDirection.Asc);
            }

            if (DeviceName != OrderDirection.None)
            {
                return new HardwareConfigurationChangesDeviceNameAndAddressOrder(DeviceName == OrderDirection.Asc);
            }

            if (Severity != OrderDirection.None)
            {
                return new HardwareConfigurationChangesSeverityOrder(Severity == OrderDirection.Asc);
            }

            if (StartTime != OrderDirection.None)
            {
                return new HardwareConfigurationChangesStartTimeOrder(StartTime == OrderDirection.Asc);
            }
            // With nothing set, the result is StartTime descending, the same as choosing StartTime
            // Desc explicitly.
            return new HardwareConfigurationChangesStartTimeOrder(false);
        }
    }
}
