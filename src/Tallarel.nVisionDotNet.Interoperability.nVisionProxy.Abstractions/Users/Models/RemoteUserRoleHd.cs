/*
 * User roles ordered EndUser, Agent and Admin, with values 0, 1 and 2.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models;

public enum RemoteUserRoleHd
{
    EndUser,
    Agent,
    Admin
}
