/*
 * Presents a room event in which a user was added. It takes the shared room-event fields and adds
 * the added user, mapped through the injected user presenter.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ChatPresenters
{
    public sealed class UserAddedEventPresenter : IPresenter<DomainModel.Chat.RoomEvents.UserAddedEvent, UserAddedEvent>
    {
        private readonly IPresenter<User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> _userPresenter;

        public UserAddedEventPresenter(IPresenter<User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> userPresenter)
        {
            _userPresenter = userPresenter;
        }
        public UserAddedEvent Present(DomainModel.Chat.RoomEvents.UserAddedEvent presentable)
        {
            var presentation = presentable.Present<DomainModel.Chat.RoomEvents.UserAddedEvent, UserAddedEvent>();
            // The user field holds the user who was added, which comes from UserAdded. It does not
            // hold the sender of the event.
            presentation.User = _userPresenter.Present(presentable.UserAdded);
            return presentation;
        }
    }
}
