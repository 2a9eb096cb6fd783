/*
 * Resolves the assignee ids in a closed-ticket metrics result into extended user resources. Each
 * non-null identifier is parsed as an int and looked up among all users including deleted ones. It
 * is converted with ToRest and AsUserExtended rather than through an injected presenter, and the
 * result is serialized with SerializeCleanWithoutIgnoredProperties.
 */
using System.Linq;
using Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricsInClosedTicketsReport;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Users;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ReportPresenters.ResultsPresenters
{
    public class MetricInClosedTicketsByAssigneeResultPresenter : IReportResultPresenter
    {
        private readonly IJsonObjectSerializer _jsonObjectSerializer;
        private readonly IUserService _userService;

        public MetricInClosedTicketsByAssigneeResultPresenter(
            IJsonObjectSerializer jsonObjectSerializer,
            IUserService userService)
        {
            _jsonObjectSerializer = jsonObjectSerializer;
            _userService = userService;
        }

        public string Present(string resultJson)
        {
            var result = _jsonObjectSerializer.Deserialize<ExtendMetricsInClosedTicketsResult>(resultJson);

            foreach (var item in result.Items)
            {
                // Items without an identifier are left null and skipped, so they reach the output
                // unchanged.
                if (item.Identifier != null)
                {
                    // int.Parse works on the text form, so 5 and "5" both give 5. Non-integer text
                    // throws FormatException.
                    var userId = int.Parse(item.Identifier.ToString());
                    var user = _userService.GetUsersWithDeleted().FirstOrDefault(u => u.Id == userId);
                    // An id with no matching user becomes null in the output rather than keeping
                    // the number.
                    item.Identifier = user == null ? (object) null : user.ToRest().AsUserExtended();
                }
            }

            return _jsonObjectSerializer.SerializeCleanWithoutIgnoredProperties(result);
        }
    }
}
