/*
 * Round-trips a date-grouped metric-course report: the stored JSON is deserialized into the report
 * type and serialized again with the same clean serialization the other result presenters use,
 * with no per-item lookup.
 */
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricCourseReport;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ReportPresenters.ResultsPresenters
{
    public class MetricCourseByDateResultPresenter : IReportResultPresenter
    {
        private readonly IJsonObjectSerializer _jsonObjectSerializer;

        public MetricCourseByDateResultPresenter(IJsonObjectSerializer jsonObjectSerializer)
        {
            _jsonObjectSerializer = jsonObjectSerializer;
        }

        public string Present(string resultJson)
        {
            var listReport = _jsonObjectSerializer.Deserialize<MetricCourseResult>(resultJson);

            return _jsonObjectSerializer.SerializeCleanWithoutIgnoredProperties(listReport);
        }
    }
}
