/*
 * Contract returning a UserScreenshotResult for a user id.
 */
namespace Tallarel.BusinessView.Users.RemoteModuleAdapters
{
    public interface IUserScreenshotService
    {
        UserScreenshotResult GetUserScreenshot(int userId);
    }
}
