/*
 * Records the handler's Type and a chat handler group in the base HandlerRegistration; the group
 * is Default unless one is passed.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Infra.EventBus.Registration;
using Tallarel.HelpDesk.Domain.Model.Chat;

namespace Tallarel.HelpDesk.Infra.Chat
{
    public sealed class ChatEventHandlerRegistration<THandler> : HandlerRegistration<ChatEventsHandlerGroups> where THandler : IHandle
    {
        public ChatEventHandlerRegistration(ChatEventsHandlerGroups group = ChatEventsHandlerGroups.Default) : base(typeof(THandler), group)
        {
        }
    }
}
