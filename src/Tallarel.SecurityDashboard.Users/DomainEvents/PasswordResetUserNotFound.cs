/*
 * Domain event for a password reset request whose email matched no user, carrying that email and
 * the requester's IP address and operating system. Email and OperatingSystem stay settable.
 */
namespace Tallarel.SecurityDashboard.Users.DomainEvents
{
    public class PasswordResetUserNotFound : DomainModel.DomainEvents.IDomainEvent
    {
        public PasswordResetUserNotFound(string email, string ipAddress, string operatingSystem)
        {
            Email = email;
            IpAddress = ipAddress;
            OperatingSystem = operatingSystem;
        }

        public string Email { get; set; }

        public string IpAddress { get; }

        public string OperatingSystem { get; set; }
    }
}
