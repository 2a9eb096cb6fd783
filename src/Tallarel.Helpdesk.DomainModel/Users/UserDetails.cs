/*
 * Holds per-user settings stored as two strings. Each new instance gets a fresh Guid Id, and the
 * settings can only be set inside the assembly.
 */
using System;

namespace Tallarel.Helpdesk.DomainModel.Users
{
    public class UserDetails
    {
        public UserDetails()
        {
            Id = Guid.NewGuid();
        }

        public string CustomSettings { get; internal set; }

        public string FilterSettings { get; internal set; }

        public Guid Id { get; set; }

        public User User { get; set; }
    }
}
