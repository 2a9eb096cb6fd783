/*
 * Maps a user's ticket visibility settings to their REST form. Present copies the id and mode and
 * maps the user through the injected user presenter. In Specified mode it delegates the conditions
 * to a TicketVisibilityConditionsPresenter, which receives the whole settings object.
 */
using System.Diagnostics.CodeAnalysis;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Category_REST = Tallarel.Helpdesk.RestModels.Resources.Categories.Category;
using User_REST = Tallarel.HelpDesk.Domain.Model.Users.Rest.User;
using UserGroup_REST = Tallarel.Helpdesk.RestModels.Resources.Users.UserGroup;
using UserTicketVisibilitySettings_REST = Tallarel.Helpdesk.RestModels.Resources.Users.UserTicketVisibilitySettings;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.UserPresenters
{
    [ExcludeFromCodeCoverage]
    public class UserTicketVisibilitySettingsPresenter : IPresenter<UserTicketVisibilitySettings, UserTicketVisibilitySettings_REST>
    {
        /// <summary>
        /// Used for the settings' User on every call, whatever the mode.
        /// </summary>
        private readonly IPresenter<User, User_REST> _userPresenter;
        private readonly TicketVisibilityConditionsPresenter _ticketVisibilityConditionsPresenter;

        /// <summary>
        /// The group and category presenters are taken only to be handed to the conditions
        /// presenter; they are not stored as fields of their own.
        /// </summary>
        public UserTicketVisibilitySettingsPresenter(IPresenter<User, User_REST> userPresenter,
            IPresenter<UserGroup, UserGroup_REST> userGroupPresenter,
            IPresenter<Category, Category_REST> categoriesPresenter)
        {
            _userPresenter = userPresenter;
            // The conditions presenter is built here from the injected group and category
            // presenters, so it shares their mapping.
            _ticketVisibilityConditionsPresenter = new TicketVisibilityConditionsPresenter(userGroupPresenter, categoriesPresenter);
        }

        /// <summary>
        /// The user is always passed to the user presenter, so what a null User produces depends on
        /// that presenter.
        /// </summary>
        public UserTicketVisibilitySettings_REST Present(UserTicketVisibilitySettings presentable)
        {
            // Settings are filled only in Specified mode; in every other mode the client receives
            // null there even if conditions are stored.
            return new UserTicketVisibilitySettings_REST
            {
                Id = presentable.Id,
                Mode = presentable.Mode,
                User = _userPresenter.Present(presentable.User),
                Settings = presentable.Mode == TicketVisibilityMode.Specified ? _ticketVisibilityConditionsPresenter.Present(presentable) : null
            };
        }
    }
}
