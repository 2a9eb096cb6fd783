/*
 * Maps a domain chat user onto the REST chat user resource by copying only its Id and Status, so
 * no other domain field reaches the response.
 */
using Tallarel.Helpdesk.RestModels.Resources.Chat;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using DomainChatUser = Tallarel.HelpDesk.Domain.Model.Chat.ChatUser;


namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ChatPresenters
{
    public sealed class ChatUserPresenter : IPresenter<DomainChatUser, ChatUser>
    {
        public ChatUser Present(DomainChatUser presentable)
        {
            return new ChatUser
            {
                Id = presentable.Id,
                Status = presentable.Status
            };
        }
    }
}
