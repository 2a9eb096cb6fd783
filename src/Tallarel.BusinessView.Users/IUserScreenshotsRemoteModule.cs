/*
 * Defines the remote call for a user's screenshot, returning a ResultOrError over
 * UserScreenshotError and string; the error cases share their names with ScreenshotStatus values 1
 * to 5.
 */
using Tallarel.Core.Domain.Model.Courier.Results;

namespace Tallarel.BusinessView.Users
{
    public enum UserScreenshotError
    {
        UserAgentNotRunning,

        UnableToGetScreenshot,

        ScreenPreviewIsTurnedOffForTheSelectedUser,

        UserDidNotAllowForTakeDesktopScreenshot,

        UserDidNotAnswer,
    }

    public interface IUserScreenshotsRemoteModule
    {
        ResultOrError<UserScreenshotError, string> GetUserScreenshot(int userId);
    }
}
