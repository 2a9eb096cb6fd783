/*
 * Holds whether self-registration is allowed and which activation mode applies.
 */
namespace Tallarel.Helpdesk.Settings.Regions
{
    public class UserSettings
    {
        public bool AllowSelfRegistration { get; set; }

        public ActivationMode ActivationMode { get; set; }
    }
}
