/*
 * Replaces department ids in a closed-ticket metrics result with department resources. The JSON is
 * read as an ExtendMetricsInClosedTicketsResult. Each non-null identifier is parsed as an int and
 * looked up among all departments including deleted ones, and a match is passed through the
 * injected department presenter. The result is written with
 * SerializeCleanWithoutIgnoredProperties, the same method the other metrics presenters use.
 */
using System.Linq;
using Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricsInClosedTicketsReport;
using Tallarel.HelpDesk.Domain.Model.Devices.Rest;
using Tallarel.Helpdesk.DevicesAndDepartments.Departments;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using CoreDepartment = Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.Department;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ReportPresenters.ResultsPresenters
{
    public class MetricInClosedTicketsByDepartmentResultPresenter : IReportResultPresenter
    {
        private readonly IPresenter<CoreDepartment, Department> _departmentPresenter;
        private readonly IDepartmentRepositoryWithDeleted _departmentRepository;
        private readonly IJsonObjectSerializer _jsonObjectSerializer;

        public MetricInClosedTicketsByDepartmentResultPresenter(
            IJsonObjectSerializer jsonObjectSerializer,
            IDepartmentRepositoryWithDeleted departmentRepository,
            IPresenter<CoreDepartment, Department> departmentPresenter)
        {
            _jsonObjectSerializer = jsonObjectSerializer;
            _departmentRepository = departmentRepository;
            _departmentPresenter = departmentPresenter;
        }

        public string Present(string resultJson)
        {
            var result = _jsonObjectSerializer.Deserialize<ExtendMetricsInClosedTicketsResult>(resultJson);

            foreach (var item in result.Items)
            {
                // A null identifier marks an item with no department; it is skipped and stays
                // null.
                if (item.Identifier != null)
                {
                    // Parsing goes through ToString, so a boxed 3 and the string "3" both give 3.
                    // Text that is not an integer throws FormatException and aborts the whole
                    // Present call.
                    var id = int.Parse(item.Identifier.ToString());
                    // The repository is queried for each item, and deleted departments still
                    // resolve, so items for removed departments keep a name.
                    var department = _departmentRepository.GetAllWithDeleted().FirstOrDefault(d => d.Id == id);
                    // When no department has the id, the identifier is set to null instead of
                    // keeping the unresolved number. The presenter is only called with a non-null
                    // department.
                    item.Identifier = department == null ? (object)null : _departmentPresenter.Present(department);
                }
            }

            return _jsonObjectSerializer.SerializeCleanWithoutIgnoredProperties(result);
        }
    }
}
