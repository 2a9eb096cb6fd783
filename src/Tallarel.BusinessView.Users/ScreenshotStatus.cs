/*
 * Screenshot status codes: OK is 0, 1 to 5 share names with UserScreenshotError, and
 * UnsupportedCode is 100.
 */
namespace Tallarel.BusinessView.Users
{
    public enum ScreenshotStatus
    {
        OK = 0,

        UserAgentNotRunning = 1,

        UnableToGetScreenshot = 2,

        ScreenPreviewIsTurnedOffForTheSelectedUser = 3,

        UserDidNotAllowForTakeDesktopScreenshot = 4,

        UserDidNotAnswer = 5,

        UnsupportedCode = 100,
    }
}
