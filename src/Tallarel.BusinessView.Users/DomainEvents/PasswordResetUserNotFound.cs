/*
 * Domain event recording an email, IP address and operating system; IpAddress is fixed by the
 * constructor, while Email and OperatingSystem keep public setters.
 */
using Tallarel.BusinessView.Domain.Model.EventBus;

namespace Tallarel.BusinessView.Users.DomainEvents
{
    public class PasswordResetUserNotFound: IDomainEvent
    {
        public PasswordResetUserNotFound(string email, string ipAddress, string operatingSystem)
        {
            this.Email = email;
            this.IpAddress = ipAddress;
            this.OperatingSystem = operatingSystem;
        }

        public string Email { get; set; }

        public string IpAddress { get; }

        public string OperatingSystem { get; set; }
    }
}
