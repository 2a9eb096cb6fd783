namespace Tallarel.Interoperability.Domain.Model.EventBus
{
    /// <summary>
    /// Handler group.
    /// </summary>
    public enum HandlerGroup
    {
        Default,
        Helpdesk,
        BusinessView,
        /// <summary>
        /// Values are 0, 1, 2 and 4; no member has 3, so a cast from 3 gives an unnamed value.
        /// </summary>
        SecurityDashboard = 4
    }

    /// <summary>
    /// Represents handler events
    /// </summary>
    public class HandlerEvent : Core.Domain.Model.EventBus.HandlerEvent<HandlerGroup>
    {

    }
}
