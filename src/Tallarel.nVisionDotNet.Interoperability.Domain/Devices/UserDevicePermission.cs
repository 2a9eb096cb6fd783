/*
 * Links a HostId to a UserId; the private constructor and setters keep both out of other code's
 * reach.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Domain.Devices
{
    public class UserDevicePermission
    {
        private UserDevicePermission() { }

        public int HostId { get; private set; }

        public int UserId { get; private set; }
    }
}
