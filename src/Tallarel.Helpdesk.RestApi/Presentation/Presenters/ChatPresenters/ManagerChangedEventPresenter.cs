/*
 * Presents a manager-changed room event. RoomEventPresenter supplies the common room event fields,
 * and the User field is then set to the new manager rather than to the event's sender.
 */
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using ManagerChangedEvent = Tallarel.Helpdesk.DomainModel.Chat.RoomEvents.ManagerChangedEvent;
using RestApiManagerChangedEvent = Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents.ManagerChangedEvent;
using RestApiUser = Tallarel.HelpDesk.Domain.Model.Users.Rest.User;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ChatPresenters
{
    public sealed class ManagerChangedEventPresenter : IPresenter<ManagerChangedEvent, RestApiManagerChangedEvent>
    {
        private readonly IPresenter<User, RestApiUser> _userPresenter;

        public ManagerChangedEventPresenter(IPresenter<User, RestApiUser> userPresenter)
        {
            _userPresenter = userPresenter;
        }

        public RestApiManagerChangedEvent Present(ManagerChangedEvent presentable)
        {
            var restApiManagerChangedEvent = RoomEventPresenter.Present<ManagerChangedEvent, RestApiManagerChangedEvent>(presentable);
            // In this resource, User carries the manager who took over, not the sender. Clients
            // that show the sender of other events get the new manager here.
            restApiManagerChangedEvent.User = _userPresenter.Present(presentable.NewManager);

            return restApiManagerChangedEvent;
        }
    }
}
