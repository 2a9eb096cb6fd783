/*
 * Binds the core handler event to this domain's single handler group.
 */
namespace Tallarel.SecurityDashboard.Domain.Model.EventBus
{
    public enum HandlerGroup
    {
        Default = 0,
    }

    public class HandlerEvent : Core.Domain.Model.EventBus.HandlerEvent<HandlerGroup> { }
}
