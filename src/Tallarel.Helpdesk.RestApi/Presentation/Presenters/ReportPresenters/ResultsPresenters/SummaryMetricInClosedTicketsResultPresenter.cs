/*
 * Round-trips a closed-ticket metrics summary through the serializer without resolving any ids, so
 * the output reflects only how SummaryMetricsInClosedTicketsResult is written.
 */
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricsInClosedTicketsReport;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ReportPresenters.ResultsPresenters
{
    public class SummaryMetricInClosedTicketsResultPresenter : IReportResultPresenter
    {
        private readonly IJsonObjectSerializer _jsonObjectSerializer;

        public SummaryMetricInClosedTicketsResultPresenter(IJsonObjectSerializer jsonObjectSerializer)
        {
            _jsonObjectSerializer = jsonObjectSerializer;
        }

        public string Present(string resultJson)
        {
            var result = _jsonObjectSerializer.Deserialize<SummaryMetricsInClosedTicketsResult>(resultJson);
            // Nothing is changed between deserializing and serializing; the round trip alone
            // shapes the text.
            return _jsonObjectSerializer.SerializeCleanWithoutIgnoredProperties(result);
        }
    }
}
