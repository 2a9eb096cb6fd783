/*
 * Closes the generic core HandlerEvent over HandlerGroup for use in this domain.
 */
using Tallarel.Core.Domain.Model.EventBus;

namespace Tallarel.BusinessView.Domain.Model.EventBus
{
    public class HandlerEvent : HandlerEvent<HandlerGroup>
    {
    }
}
