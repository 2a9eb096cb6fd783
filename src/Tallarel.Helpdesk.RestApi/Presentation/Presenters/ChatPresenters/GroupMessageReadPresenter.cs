/*
 * Builds the read receipt of a group room message. The read status service supplies the users who
 * have read the event, and each of them is mapped through the user presenter into a list.
 */
using System.Linq;
using Tallarel.Helpdesk.Chat.Services;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels.Resources.Chat;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using RestApiUser = Tallarel.HelpDesk.Domain.Model.Users.Rest.User;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ChatPresenters
{
    public sealed class GroupMessageReadPresenter : IPresenter<MessageEvent, GroupMessageRead>
    {
        private readonly IPresenter<User, RestApiUser> _userPresenter;
        private readonly IRoomEventReadStatusService _roomEventReadStatusService;

        public GroupMessageReadPresenter(
            IPresenter<User, RestApiUser> userPresenter,
            IRoomEventReadStatusService roomEventReadStatusService)
        {
            _userPresenter = userPresenter;
            _roomEventReadStatusService = roomEventReadStatusService;
        }

        public GroupMessageRead Present(MessageEvent presentable)
        {
            // ToList presents every reader here, not lazily during serialization; when nobody has
            // read the event, the list is empty rather than null.
            return new GroupMessageRead
            {
                Users = _roomEventReadStatusService.GetUsersWhoReadMessage(presentable).Select(_userPresenter.Present).ToList()
            };
        }
    }
}
