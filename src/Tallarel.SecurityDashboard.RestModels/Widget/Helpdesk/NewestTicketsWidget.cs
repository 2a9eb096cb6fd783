/*
 * View of the newest-tickets widget; it carries only the shared widget fields.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk
{
    public class NewestTicketsWidget : WidgetModel
    {
        public override string Type => "NewestTicketsWidget";
    }
}
