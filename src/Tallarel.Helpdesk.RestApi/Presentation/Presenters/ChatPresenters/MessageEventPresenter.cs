/*
 * Turns a chat room message event into its REST form. The shared RoomEvent extension first copies
 * the id, the room id and the creation date. This presenter then adds the sender, the content and
 * the read flag for the current user. It also adds the attachments, each mapped through the file
 * presenter.
 */
using Tallarel.Helpdesk.Chat.Services;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using System.Linq;
using MessageEvent = Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents.MessageEvent;
using File = Tallarel.Helpdesk.RestModels.Resources.Files.File;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ChatPresenters
{
    public sealed class MessageEventPresenter : IPresenter<DomainModel.Chat.RoomEvents.MessageEvent, MessageEvent>
    {
        /// <summary>
        /// Supplies the per-user read state, which the domain event itself does not carry here.
        /// </summary>
        private readonly IRoomEventReadStatusService _roomEventReadStatusService;
        private readonly IPresenter<User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> _userPresenter;
        private readonly IPresenter<DomainModel.Files.File, File> _filePresenter;

        public MessageEventPresenter(IRoomEventReadStatusService roomEventReadStatusService, IPresenter<User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> userPresenter
            , IPresenter<DomainModel.Files.File, File> filePresenter)
        {
            _roomEventReadStatusService = roomEventReadStatusService;
            _userPresenter = userPresenter;
            _filePresenter = filePresenter;
        }

        public MessageEvent Present(DomainModel.Chat.RoomEvents.MessageEvent presentable)
        {
            var presentation = presentable.Present<DomainModel.Chat.RoomEvents.MessageEvent, MessageEvent>();
            presentation.User = _userPresenter.Present(presentable.Sender);
            presentation.Content = presentable.Content;
            // The read flag depends on who is calling, so the same event can present differently
            // for different users.
            presentation.IsRead = _roomEventReadStatusService.IsReadByCurrentUser(presentable);

            // Attachments are used only when HasAttachments is exactly true and the list is not
            // null. Otherwise an empty array is used, so Attachments is always an empty list and
            // never null.
            var attachments = (presentable.HasAttachments == true ? presentable.Attachments : null) ?? new DomainModel.Files.File[0];
            // Sorts by Order before mapping. For example, files with Order 2, 0, 1 come out as 0,
            // 1, 2. OrderBy is stable, so files with equal Order keep their source order.
            presentation.Attachments = attachments.OrderBy(f => f.Order).Select(_filePresenter.Present).ToList();

            return presentation;
        }
    }
}
