/*
 * Fixes the generic handler event to this help desk's handler group.
 */
using Tallarel.Core.Domain.Model.EventBus;

namespace Tallarel.HelpDesk.Domain.Model.EventBus
{
    public class HandlerEvent : HandlerEvent<HandlerGroup>
    {
    }
}
