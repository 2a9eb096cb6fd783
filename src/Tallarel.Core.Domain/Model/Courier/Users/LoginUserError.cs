/*
 * Failure reasons for a login, ranging from bad credentials and account state to IP blocking and
 * session limits.
 */
namespace Tallarel.Core.Domain.Model.Courier.Users;

public enum LoginUserError
{
    InvalidCredentials,
    UserNotActive,
    UserDisabled,
    Forbidden,
    IncorrectUserOrPassword,
    BlockingIp,
    RemoteDesktopNotAllowed,
    CanNotLoginMultipleSessions
}
