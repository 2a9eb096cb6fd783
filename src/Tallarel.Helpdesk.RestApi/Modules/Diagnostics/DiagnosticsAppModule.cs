/*
 * Serves the diagnostics page and its script from the diagnostics folder, relative to the working
 * directory, when the file exists, else from the embedded resource copy.
 */
using System.IO;
using Nancy;

namespace Tallarel.Helpdesk.RestApi.Modules.Diagnostics
{
    public class DiagnosticsAppModule : NancyModule
    {
        public DiagnosticsAppModule() : base("/diagnostics")
        {
            Get["/"] = _ => File.Exists("diagnostics/index.html") ? File.ReadAllText("diagnostics/index.html") : Properties.Resources.index;
            Get["/app.js"] = _ => File.Exists("diagnostics/app.js") ? File.ReadAllText("diagnostics/app.js") : Properties.Resources.app;
        }
    }
}
