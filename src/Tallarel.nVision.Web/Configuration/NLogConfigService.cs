/*
 * Finds the log folder by reading NLog.config in the application base directory, taking its logDir
 * variable and expanding ${basedir}. Any lookup that fails falls back to the base directory
 * itself.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Tallarel.nVision.Web.Configuration
{
    public static class NLogConfigService
    {
        public static string GetLogsDirectory()
        {
            // The file is read outside the try, so a missing or malformed NLog.config surfaces to
            // the caller instead of falling back.
            var doc = ReadNLogConfig();

            // Two variables named logDir also make Single throw and so return the base directory.
            // For value "${basedir}logs" and base "C:\app\" the result is "C:\app\logs".
            try
            {
                // Takes the logDir variable from NLog.config and expands ${basedir}. A missing
                // element or attribute makes Single throw InvalidOperationException, which the
                // catch below also handles.
                return doc.Elements()
                          .Single(e => e.Name.LocalName == "nlog")
                          .Elements()
                          .Where(e => e.Name.LocalName == "variable")
                          .Single(n => n.Attributes().Any(a => a.Name.LocalName == "name" && a.Value == "logDir"))
                          .Attributes()
                          .Single(a => a.Name.LocalName == "value")
                          .Value
                          .Replace("${basedir}", AppDomain.CurrentDomain.BaseDirectory);
            }
            catch (NullReferenceException)
            {
                return AppDomain.CurrentDomain.BaseDirectory;
            }
            catch (InvalidOperationException)
            {
                return AppDomain.CurrentDomain.BaseDirectory;
            }
        }

        private static XDocument ReadNLogConfig()
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NLog.config");
            using (var xmlStream = File.OpenRead(path))
                return XDocument.Load(xmlStream);
        }
    }
}
