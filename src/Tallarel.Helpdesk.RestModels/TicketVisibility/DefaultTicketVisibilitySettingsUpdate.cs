/*
 * Default visibility settings update that reuses VisibilitySettingsUpdate and adds nothing.
 */
namespace Tallarel.Helpdesk.RestModels.TicketVisibility
{
    public class DefaultTicketVisibilitySettingsUpdate : VisibilitySettingsUpdate
    {
    }
}
