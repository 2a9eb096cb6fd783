/*
 * Stores per-user language and settings strings. The Guid id is given a new value on construction,
 * so each instance starts with its own key.
 */
namespace Tallarel.BusinessView.DomainModel.Users
{
    using System;

    public class UserDetails
    {
        public Guid Id { get; set; }
        public User User { get; set; }
        public virtual string UserLanguage { get; set; }
        public virtual string UserSettings { get; set; }

        public UserDetails()
        {
            Id = Guid.NewGuid();
        }
    }
}
