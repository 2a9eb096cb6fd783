/*
 * Groups display settings: a culture, two display names, and logo data held in LogoSettings.
 */
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Core.Domain.Model.Courier.Settings {
    public class AppearanceSettings {
        public Culture Culture { get; set; }
        public string BusinessViewName { get; set; }
        public string HelpdeskName { get; set; }
        public LogoSettings Logo { get; set; }
    }
}
