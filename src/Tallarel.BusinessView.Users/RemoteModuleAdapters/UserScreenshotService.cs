using System;

namespace Tallarel.BusinessView.Users.RemoteModuleAdapters
{
    /// <summary>
    /// Asks the nVision server for the user's screenshot; each error of the remote module maps to
    /// the status of the same name.
    /// </summary>
    public class UserScreenshotService : IUserScreenshotService
    {
        private readonly IUserScreenshotsRemoteModule _userScreenshotsRemoteModule;

        public UserScreenshotService(IUserScreenshotsRemoteModule userScreenshotsRemoteModule)
        {
            _userScreenshotsRemoteModule = userScreenshotsRemoteModule;
        }

        public UserScreenshotResult GetUserScreenshot(int userId)
        {
            var result = _userScreenshotsRemoteModule.GetUserScreenshot(userId);

            if (result.Error.HasValue)
            {
                return new UserScreenshotResult
                {
                    Status = Enum.TryParse(result.Error.Value.ToString(), out ScreenshotStatus status)
                        ? status
                        : ScreenshotStatus.UnsupportedCode
                };
            }

            return new UserScreenshotResult { Status = ScreenshotStatus.OK, Content = result.Result };
        }
    }
}
