/*
 * Generic base for conversation presenters. It creates the REST conversation of the requested type
 * and fills the two fields every conversation shares, last event date and active flag; derived
 * presenters call it first and then add their own fields.
 */
using Tallarel.Helpdesk.Application.Chat;
using Tallarel.Helpdesk.RestModels.Resources.Chat;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ChatPresenters
{
    public abstract class LastConversationPresenter<TConversation, TPresented> : IPresenter<TConversation, TPresented> where TConversation : Application.Chat.Conversation where TPresented : RestModels.Resources.Chat.Conversation, new()
    {
        public virtual TPresented Present(TConversation presentable)
        {
            return new TPresented
            {
                LastEventDate = presentable.LastEventDate,
                IsActive = presentable.IsActive
            };
        }
    }
}
