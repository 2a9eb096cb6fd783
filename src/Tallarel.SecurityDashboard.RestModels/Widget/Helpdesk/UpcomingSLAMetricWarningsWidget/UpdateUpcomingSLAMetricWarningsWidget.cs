/*
 * Request to update the upcoming SLA metric warnings widget; its Type string and both settings
 * match the view and the create request.
 */
using Tallarel.SecurityDashboard.Shared.Helpdesk;

namespace Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk.UpcomingSLAMetricWarningsWidget
{
    public class UpdateUpcomingSLAMetricWarningsWidget : UpdateWidget
    {
        public override string Type => "UpcomingSLAMetricWarningsWidget";

        public TimeResolveTypeRequestParam TimeResolveType { get; set; }

        public DataTimeColumnModeParam DataTimeColumnMode { get; set; }
    }
}
