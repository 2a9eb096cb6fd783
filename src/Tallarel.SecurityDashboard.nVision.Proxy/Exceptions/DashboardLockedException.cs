/*
 * Fixed-message WidgetDataException that the data services throw when a widget's dashboard is
 * locked.
 */
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Exceptions
{
    public class DashboardLockedException : WidgetDataException
    {
        public DashboardLockedException() : base("Requested dashboard is locked!") { }
    }
}
