/*
 * Domain event for a password reset request for a user, carrying the user id, the token, and the
 * requester's IP address and operating system. Only OperatingSystem can be reassigned after
 * construction.
 */
namespace Tallarel.SecurityDashboard.Users.DomainEvents
{
    public class PasswordResetRequested : DomainModel.DomainEvents.IDomainEvent
    {
        public PasswordResetRequested(int userId, string token, string ipAddress, string operatingSystem)
        {
            UserId = userId;
            Token = token;
            IpAddress = ipAddress;
            OperatingSystem = operatingSystem;
        }

        public string IpAddress { get; }

        public string OperatingSystem { get; set; }

        public string Token { get; }

        public int UserId { get; }
    }
}
