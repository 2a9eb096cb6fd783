/*
 * Turns a table's per-column sort directions into a single order for generated alerts. Only the
 * first column set to something other than None counts, checked in the order Description,
 * DeviceName, Importance, StartTime, Status.
 */
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Ordering.AlertsGenerated
{
    public class AlertsGeneratedOrdering : IOrdering<Tallarel.SecurityDashboard.DomainModel.nVision.AlertsGenerated>
    {
        public OrderDirection Description { get; set; }

        public OrderDirection DeviceName { get; set; }

        public OrderDirection Importance { get; set; }

        public OrderDirection StartTime { get; set; }

        public OrderDirection Status { get; set; }

        public IOrder<Tallarel.SecurityDashboard.DomainModel.nVision.AlertsGenerated> AsOrder()
        {
            // Example: DeviceName Desc with Importance Asc gives a descending device-name order,
            // and Importance is ignored. Any direction other than Asc yields a descending flag.
            if (Description != OrderDirection.None)
            {
                return new AlertsGeneratedDescriptionOrder(asc: Description == OrderDirection.Asc);
            }

            if (DeviceName != OrderDirection.None)
            {
                return new AlertsGeneratedDeviceNameAddressOrder(asc: DeviceName == OrderDirection.Asc);
            }

            if (Importance != OrderDirection.None)
            {
                return new AlertsGeneratedImportanceOrder(asc: Importance == OrderDirection.Asc);
            }

            if (StartTime != OrderDirection.None)
            {
                return new AlertsGeneratedStartTimeOrder(asc: StartTime == OrderDirection.Asc);
            }
            if (Status != OrderDirection.None)
            {
                return new AlertsGeneratedStatusOrder(asc: Status == OrderDirection.Asc);
            }

            // With every column None, alerts fall back to StartTime descending.
            return new AlertsGeneratedStartTimeOrder(asc: false);
        }
    }
}
