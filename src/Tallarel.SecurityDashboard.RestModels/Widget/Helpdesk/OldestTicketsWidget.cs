/*
 * View of the oldest-tickets widget; it carries only the shared widget fields.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk
{
    public class OldestTicketsWidget : WidgetModel
    {
        public override string Type => "OldestTicketsWidget";
    }
}
