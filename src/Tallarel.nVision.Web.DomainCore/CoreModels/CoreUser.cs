using System.Collections.Generic;
using System.Linq;

namespace Tallarel.nVision.Web.DomainCore.CoreModels
{
    /// <summary>
    /// The user as every module stores it (the shared Users table); each module's User adds its
    /// own roles and relations.
    /// </summary>
    public abstract class CoreUser : IEntity<int>
    {
        public int Id { get; set; }

        public string UserName { get; set; }

        public string FullName { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// Further addresses of the user, as nVision sends them.
        /// </summary>
        public string Emails { get; set; }

        public bool Enabled { get; set; }

        public bool Activated { get; set; }

        public bool Deleted { get; set; }

        /// <summary>
        /// Set once the account has been merged into another one.
        /// </summary>
        public bool Merged { get; set; }

        /// <summary>
        /// The main address and the further ones (separated by ';', ',' or spaces), lower-cased, for
        /// matching incoming mail to users.
        /// </summary>
        public List<string> ListToLowerAllEmails()
        {
            return new[] { Email ?? string.Empty }
                .Concat((Emails ?? string.Empty).Split(EmailSeparators))
                .Select(email => email.Trim().ToLower())
                .Where(email => email.Length > 0)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// The further addresses alone (Emails split), trimmed; the main address stays in Email.
        /// </summary>
        public List<string> ListAdditionalEmails()
        {
            return (Emails ?? string.Empty).Split(EmailSeparators)
                .Select(email => email.Trim())
                .Where(email => email.Length > 0)
                .ToList();
        }

        private static readonly char[] EmailSeparators = { ';', ',', ' ' };
    }
}
