/*
 * Passes a closed-ticket metrics-by-date result straight through the serializer, with no lookups,
 * so the output differs from the input only by how the serializer writes
 * MetricsInClosedTicketsResult.
 */
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricsInClosedTicketsReport;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ReportPresenters.ResultsPresenters
{
    public class MetricInClosedTicketsByDateResultPresenter : IReportResultPresenter
    {
        private readonly IJsonObjectSerializer _jsonObjectSerializer;

        public MetricInClosedTicketsByDateResultPresenter(IJsonObjectSerializer jsonObjectSerializer)
        {
            _jsonObjectSerializer = jsonObjectSerializer;
        }

        public string Present(string resultJson)
        {
            var result = _jsonObjectSerializer.Deserialize<MetricsInClosedTicketsResult>(resultJson);
            // The deserialize-then-serialize round trip is the whole transformation; no item is
            // changed.
            return _jsonObjectSerializer.SerializeCleanWithoutIgnoredProperties(result);
        }
    }
}
