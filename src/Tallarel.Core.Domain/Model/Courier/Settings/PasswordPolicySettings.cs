/*
 * Describes password rules: a minimum length and three switches for character classes.
 */
namespace Tallarel.Core.Domain.Model.Courier.Settings {
    public class PasswordPolicySettings  {
        public int MinLength { get; set; }
        public bool CapitalLetters { get; set; }
        public bool Digits { get; set; }
        public bool SpecialChars { get; set; }
    }
}
