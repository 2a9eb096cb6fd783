/*
 * A WidgetDataException carrying a fixed message that the requested widget is locked.
 */
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Exceptions
{
    public class WidgetLockedException : WidgetDataException
    {
        public WidgetLockedException() : base("Requested widget is locked!") { }
    }
}
