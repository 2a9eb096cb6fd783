/*
 * Links one user id to one user group id; both have private setters and the constructor is
 * private.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Domain.Users;

public class SimpleUserUserGroup
{
    private SimpleUserUserGroup() { }

    public int UserId { get; private set; }

    public int UserGroupId { get; private set; }
}
