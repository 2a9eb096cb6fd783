/*
 * User roles; UserRoleChanged tests them by equality, never by numeric order.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk;

public enum UserRoleHd
{
    EndUser,
    Agent,
    Admin
}
