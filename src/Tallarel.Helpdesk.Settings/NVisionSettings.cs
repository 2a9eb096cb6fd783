/*
 * Groups the user, appearance and email regions into the single object the settings services
 * return.
 */
using Tallarel.Helpdesk.Settings.Regions;

namespace Tallarel.Helpdesk.Settings
{
    public class NVisionSettings
    {
        public UserSettings User { get; set; }

        public AppearanceSettings Appearance { get; set; }

        public EmailSettings Email { get; set; }
    }
}
