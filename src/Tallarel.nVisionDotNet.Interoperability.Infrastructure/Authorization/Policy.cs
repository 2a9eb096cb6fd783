/*
 * Names of the authorization policies, Admin and DeviceAccess, as constants.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.Authorization
{
    public static class Policy
    {
        public const string Admin = "Admin";
        public const string DeviceAccess = "DeviceAccess";
    }
}
