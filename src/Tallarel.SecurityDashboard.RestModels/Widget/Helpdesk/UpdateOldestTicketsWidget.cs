/*
 * Request to update an oldest-tickets widget; only the label can change.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk
{
    public class UpdateOldestTicketsWidget : UpdateWidget
    {
        public override string Type => "OldestTicketsWidget";
    }
}
