/*
 * Turns a set of per-column sort directions into one order object for software changes. Only one
 * column takes effect. AsOrder checks the columns in a fixed priority and returns the first whose
 * direction is not None, so any later directions are ignored.
 */
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Ordering.SoftwareConfigurationChanges
{
    public class SoftwareConfigurationChangesOrdering : IOrdering<SoftwareChanges>
    {
        public OrderDirection Application { get; set; }

        public OrderDirection Change { get; set; }

        public OrderDirection DeviceName { get; set; }

        public OrderDirection Severity { get; set; }

        public OrderDirection StartTime { get; set; }

        public IOrder<SoftwareChanges> AsOrder()
        {
            // The priority is Change, DeviceName, Severity, StartTime, then Application. Any value
            // other than None and Asc gives descending. For example, Severity Desc with
            // Application Asc sorts by Severity descending.
            if (Change != OrderDirection.None)
            {
                return new SoftwareConfigurationChangesActionOrder(Change == OrderDirection.Asc);
            }

            if (DeviceName != OrderDirection.None)
            {
                return new SoftwareConfigurationChangesDeviceNameAndAddressOrder(DeviceName == OrderDirection.Asc);
            }

            if (Severity != OrderDirection.None)
            {
                return new SoftwareConfigurationChangesSeverityOrder(Severity == OrderDirection.Asc);
            }

            if (StartTime != OrderDirection.None)
            {
                return new SoftwareConfigurationChangesStartTimeOrder(StartTime == OrderDirection.Asc);
            }
            if (Application != OrderDirection.None)
            {
                return new SoftwareConfigurationChangesApplicationOrder(Application == OrderDirection.Asc);
            }
            // When every direction is None, the newest changes come first, because StartTime is
            // sorted descending.
            return new SoftwareConfigurationChangesStartTimeOrder(false);
        }
    }
}
