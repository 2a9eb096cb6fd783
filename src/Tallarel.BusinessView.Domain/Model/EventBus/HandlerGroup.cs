/*
 * Named groups of event handlers; Default is the enum's zero value.
 */
namespace Tallarel.BusinessView.Domain.Model.EventBus
{
    public enum HandlerGroup
    {
        Default,
        EmailNotification,
        SignalR,
        ProductivityReports,
    }
}
