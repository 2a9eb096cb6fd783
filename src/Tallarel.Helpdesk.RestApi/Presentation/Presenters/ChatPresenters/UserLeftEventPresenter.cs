/*
 * Presents a room event in which a user left. It takes the shared room-event fields and adds the
 * departing user, mapped through the injected user presenter.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ChatPresenters
{
    public sealed class UserLeftEventPresenter : IPresenter<DomainModel.Chat.RoomEvents.UserLeftEvent, UserLeftEvent>
    {
        private readonly IPresenter<User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> _userPresenter;

        public UserLeftEventPresenter(IPresenter<User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> userPresenter)
        {
            _userPresenter = userPresenter;
        }

        public UserLeftEvent Present(DomainModel.Chat.RoomEvents.UserLeftEvent presentable)
        {
            var presentation = presentable.Present<DomainModel.Chat.RoomEvents.UserLeftEvent, UserLeftEvent>();
            // The user field holds the user who left, which comes from UserLeft.
            presentation.User = _userPresenter.Present(presentable.UserLeft);
            return presentation;
        }
    }
}
