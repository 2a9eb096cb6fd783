/*
 * Request to update the widget for latest tickets with an exceeded metric; its Type string and
 * both settings match the view and create models.
 */
using Tallarel.SecurityDashboard.Shared.Helpdesk;
namespace Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk.LatestTicketsWithExceedMetric
{

    public class UpdateLatestTicketsWithExceedMetricWidget : UpdateWidget
    {
        public override string Type => "LatestTicketsWithExceedMetricWidget";

        public TimeResolveTypeRequestParam TimeResolveType { get; set; }

        public DataTimeColumnModeParam DataTimeColumnMode { get; set; }
    }
}
