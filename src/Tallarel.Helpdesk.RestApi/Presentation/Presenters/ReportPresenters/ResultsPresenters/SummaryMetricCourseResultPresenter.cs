/*
 * Passes a metric course summary result through a deserialize and serialize round trip with no
 * lookups, so only the serializer's handling of SummaryMetricCourseResult shapes the output.
 */
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricCourseReport;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ReportPresenters.ResultsPresenters
{
    public class SummaryMetricCourseResultPresenter : IReportResultPresenter
    {
        private readonly IJsonObjectSerializer _jsonObjectSerializer;

        public SummaryMetricCourseResultPresenter(IJsonObjectSerializer jsonObjectSerializer)
        {
            _jsonObjectSerializer = jsonObjectSerializer;
        }

        public string Present(string resultJson)
        {
            var result = _jsonObjectSerializer.Deserialize<SummaryMetricCourseResult>(resultJson);
            // Writes with SerializeCleanWithoutIgnoredProperties, the same call the other metrics
            // presenters use.
            return _jsonObjectSerializer.SerializeCleanWithoutIgnoredProperties(result);
        }
    }
}
