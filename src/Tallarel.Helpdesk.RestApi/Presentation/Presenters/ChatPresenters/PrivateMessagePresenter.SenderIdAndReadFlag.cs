/*
 * Flattens a chat private message into its REST form, with the creation date as the received time
 * and the message's read flag. The sender appears only by id, so Sender must be non-null because
 * its Id is read directly.
 */
using Tallarel.Helpdesk.RestApi.Presentation.Attributes;
using DomainPrivateMessage = Tallarel.Helpdesk.DomainModel.Chat.PrivateMessage;
using RestPrivateMessage = Tallarel.Helpdesk.RestModels.Resources.Chat.PrivateMessage;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ChatPresenters
{
    [Presenter(typeof(DomainPrivateMessage))]
    public class PrivateMessagePresenter : IPresenter<DomainPrivateMessage, RestPrivateMessage>
    {
        public RestPrivateMessage Present(DomainPrivateMessage presentable)
        {
            return new RestPrivateMessage
            {
                Id = presentable.Id,
                Content = presentable.Content,
                Received = presentable.CreationDate,
                User = presentable.Sender.Id,
                IsRead = presentable.IsRead
            };
        }
    }
}
