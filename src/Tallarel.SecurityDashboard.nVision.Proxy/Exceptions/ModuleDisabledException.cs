/*
 * A WidgetDataException naming an NVisionModules value in its text; TestLicense throws it when the
 * license lacks the widget's module.
 */
using Tallarel.Core.Domain.Model.Courier.Settings.License;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Exceptions
{
    public class ModuleDisabledException : WidgetDataException
    {
        public ModuleDisabledException(NVisionModules module) : base($"Module {module} is disabled!") { }
    }
}
