/*
 * Chooses between the local machine and current user certificate stores.
 */
namespace Tallarel.nVisionDotNet.Common.App.Settings;

public enum CertificateLocation
{
    LocalMachine,
    CurrentUser
}
