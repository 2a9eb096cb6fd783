/*
 * Maps a user's custom settings to REST, renaming UserLanguage to Language and passing Settings
 * through as is.
 */
using Tallarel.BusinessView.Users;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.UsersPresenters
{
    public class UserCustomSettingsPresenter : IPresenter<UserCustomSettings, RestModels.Resources.Users.UserCustomSettings>
    {
        /// <summary>
        /// There is no null check, so a null input throws NullReferenceException.
        /// </summary>
        public RestModels.Resources.Users.UserCustomSettings Present(UserCustomSettings presentable)
        {
            return new RestModels.Resources.Users.UserCustomSettings
            {
                Language = presentable.UserLanguage,
                Settings = presentable.Settings
            };
        }
    }
}
