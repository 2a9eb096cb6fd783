/*
 * Aggregates appearance, email, user, SmartTime license and password policy settings into one
 * object.
 */
namespace Tallarel.Core.Domain.Model.Courier.Settings {
    public class NVisionSettings {
        public AppearanceSettings Appearance { get; set; }
        public EmailSettings Email { get; set; }
        public UserSettings User { get; set; }
        public SmartTimeRemoteLicenseInfo SmartTime { get; set; }
        public PasswordPolicySettings PasswordPolicy { get; set; }
    }
}
