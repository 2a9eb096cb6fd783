/*
 * Builds the REST JSON for a metric-course report grouped by assignee. The stored JSON is
 * deserialized, and each item's identifier is replaced by the matching user, deleted users
 * included, as an extended REST user. The report is then serialized again.
 */
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricCourseReport;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using System.Linq;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ReportPresenters.ResultsPresenters
{
    public class MetricCourseByAssigneeResultPresenter : IReportResultPresenter
    {
        private readonly IJsonObjectSerializer _jsonObjectSerializer;
        private readonly IUserService _userService;

        public MetricCourseByAssigneeResultPresenter(IJsonObjectSerializer jsonObjectSerializer, IUserService userService)
        {
            _jsonObjectSerializer = jsonObjectSerializer;
            _userService = userService;
        }

        public string Present(string resultJson)
        {
            var listReport = _jsonObjectSerializer.Deserialize<ExtendMetricCourseResult>(resultJson);

            foreach (var item in listReport.Items)
            {
                if (item.Identifier != null)
                {
                    // The identifier holds a user id as a JSON value; its string form must parse
                    // as an integer, or int.Parse throws.
                    var userId = int.Parse(item.Identifier.ToString());
                    // An id with no matching user leaves the identifier null instead of failing
                    // the whole report.
                    item.Identifier = _userService.GetUsersWithDeleted()
                        .FirstOrDefault(u => u.Id == userId)?.ToRest().AsUserExtended();
                }
            }

            return _jsonObjectSerializer.SerializeCleanWithoutIgnoredProperties(listReport);
        }
    }
}
