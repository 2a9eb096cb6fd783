/*
 * Holds the helpdesk name, culture and logo, where the nested logo type keeps the logo's content
 * as a string next to its file extension.
 */
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Settings.Regions
{
    public class AppearanceSettings
    {
        public string HelpdeskName { get; set; }
        public Culture Culture { get; set; }
        public LogoSettings Logo { get; set; }

        public class LogoSettings
        {
            public string FileExtension { get; set; }
            public string Content { get; set; }
        }
    }
}
