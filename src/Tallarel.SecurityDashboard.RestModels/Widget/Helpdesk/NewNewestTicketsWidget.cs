/*
 * Request to create a newest-tickets widget; it uses only the base fields.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk
{
    public class NewNewestTicketsWidget : NewWidget
    {
        public override string Type => "NewestTicketsWidget";
    }
}
