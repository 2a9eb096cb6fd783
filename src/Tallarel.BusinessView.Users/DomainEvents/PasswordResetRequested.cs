/*
 * Domain event carrying a user id, reset token, IP address and operating system, all set through
 * the constructor; only OperatingSystem stays writable afterwards.
 */
using Tallarel.BusinessView.Domain.Model.EventBus;

namespace Tallarel.BusinessView.Users.DomainEvents
{
    public class PasswordResetRequested: IDomainEvent
    {
        public PasswordResetRequested(int userId, string token, string ipAddress, string operatingSystem)
        {
            this.UserId = userId;
            this.Token = token;
            this.IpAddress = ipAddress;
            this.OperatingSystem = operatingSystem;
        }

        public string IpAddress { get; }

        public string OperatingSystem { get; set; }

        public string Token { get; }

        public int UserId { get; }
    }
}
