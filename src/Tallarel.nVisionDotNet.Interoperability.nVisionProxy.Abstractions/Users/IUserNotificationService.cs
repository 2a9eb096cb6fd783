/*
 * One-method contract for user change notifications. It takes no cancellation token.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users;

public interface IUserNotificationService
{
    Task NotifyUserChanged(UserNotificationArgument argument);
}
