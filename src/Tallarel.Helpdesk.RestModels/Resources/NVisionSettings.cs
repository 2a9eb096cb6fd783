/*
 * Groups helpdesk-wide settings into one NVisionSettings object built from smaller parts: an
 * appearance name, user activation and self-registration, anonymous ticket and whistleblower
 * enums, and a password policy. Each property is [Required], so validation rejects a null nested
 * object.
 */
using Tallarel.Core.Domain.Model.Courier.Settings;
using Tallarel.HelpDesk.Domain.Model.Settings;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources
{
    public class AppearanceSettings
    {
        [Required]
        public string HelpdeskName { get; set; }
    }

    /// <summary>
    /// The logo content travels as a string, together with its content type.
    /// </summary>
    public class Logo
    {
        [Required]
        public string Content { get; set; }

        [Required]
        public string ContentType { get; set; }
    }

    public class UserSettings
    {
        [Required]
        public ActivationMode ActivationMode { get; set; }

        [Required]
        public bool AllowSelfRegistration { get; set; }
    }

    /// <summary>
    /// MinLength and the three character-class flags are data only; nothing in this class enforces
    /// them.
    /// </summary>
    public class PasswordPolicySettings
    {
        [Required]
        public int MinLength { get; set; }

        [Required]
        public bool CapitalLetters { get; set; }

        [Required]
        public bool Digits { get; set; }

        [Required]
        public bool SpecialChars { get; set; }
    }

    public class NVisionSettings
    {
        [Required]
        public AppearanceSettings Appearance { get; set; }

        [Required]
        public UserSettings User { get; set; }

        [Required]
        public AnonymousTicketStateEnum AnonymousTicketState { get; set; }

        [Required]
        public WhistleblowerIdentityEnum WhistleblowerIdentity { get; set; }

        [Required]
        public PasswordPolicySettings PasswordPolicy { get; set; }
    }
}
