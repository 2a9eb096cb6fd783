/*
 * Turns a screenshot status enum value into a container holding its numeric code and its member
 * name.
 */
using Tallarel.BusinessView.RestModels.Resources.Users;
using Tallarel.BusinessView.Users;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.UsersPresenters
{
    public class UserScreenshotStatusPresenter : IPresenter<ScreenshotStatus, ScreenshotStatusContainer>
    {
        public ScreenshotStatusContainer Present(ScreenshotStatus presentable)
        {
            // Enum.GetName returns null for a value with no defined member. For such a value
            // StatusCode is still set but Description is null.
            return new ScreenshotStatusContainer
            {
                StatusCode = (int)presentable,
                Description = System.Enum.GetName(typeof(ScreenshotStatus), presentable)
            };
        }
    }
}
