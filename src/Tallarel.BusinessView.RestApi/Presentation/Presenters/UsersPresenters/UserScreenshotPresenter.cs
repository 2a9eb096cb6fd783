/*
 * Wraps a screenshot result into the REST resource. The status is converted by the injected status
 * presenter, the content bytes are passed through, and the content type is fixed.
 */
using Tallarel.BusinessView.RestModels.Resources.Users;
using Tallarel.BusinessView.Users;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.UsersPresenters
{
    public class UserScreenshotPresenter : IPresenter<UserScreenshotResult, UserScreenshot>
    {
        private readonly IPresenter<ScreenshotStatus, ScreenshotStatusContainer> _userScreenshotStatusPresenter;

        public UserScreenshotPresenter(IPresenter<ScreenshotStatus, ScreenshotStatusContainer> userScreenshotStatusPresenter)
        {
            _userScreenshotStatusPresenter = userScreenshotStatusPresenter;
        }

        public UserScreenshot Present(UserScreenshotResult presentable)
        {
            // ContentType is constant, so any Content is labelled image/jpeg whatever format the
            // bytes are in.
            return new UserScreenshot
            {
                Status = _userScreenshotStatusPresenter.Present(presentable.Status),
                ContentType = @"image/jpeg",
                Content = presentable.Content
            };
        }
    }
}
