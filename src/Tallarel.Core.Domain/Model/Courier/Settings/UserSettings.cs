/*
 * Holds the user activation mode and whether self-registration is allowed.
 */
namespace Tallarel.Core.Domain.Model.Courier.Settings {
    public class UserSettings {
        public ActivationMode ActivationMode { get; set; }
        public bool AllowSelfRegistration { get; set; }
    }
}
