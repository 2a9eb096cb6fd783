/*
 * One-method contract for user group change notifications, without a cancellation token.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.UserGroups;

public interface IUserGroupNotificationService
{
    Task NotifyGroupChanged(UserGroupNotificationArgument argument);
}
