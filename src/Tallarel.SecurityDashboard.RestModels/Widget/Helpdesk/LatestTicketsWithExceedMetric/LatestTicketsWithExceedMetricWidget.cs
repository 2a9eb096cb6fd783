/*
 * View of the widget for latest tickets with an exceeded metric, holding a time-resolve type and a
 * date-time column mode; its Type string matches the create and update models.
 */
using System;
using Tallarel.SecurityDashboard.Shared.Helpdesk;

namespace Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk.LatestTicketsWithExceedMetric
{
    public class LatestTicketsWithExceedMetricWidget : WidgetModel
    {
        public override string Type => "LatestTicketsWithExceedMetricWidget";

        public TimeResolveTypeRequestParam TimeResolveType { get; set; }

        public DataTimeColumnModeParam DataTimeColumnMode { get; set; }
    }
}
