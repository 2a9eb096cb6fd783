/*
 * Builds the REST JSON for a metric-course report grouped by department. The stored JSON is
 * deserialized, and each non-null item identifier is read as a department id and looked up among
 * all departments, deleted ones included. The identifier is replaced by the presented department,
 * and the report is serialized again.
 */
using Tallarel.Helpdesk.DevicesAndDepartments.Departments;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricCourseReport;
using Tallarel.HelpDesk.Domain.Model.Devices.Rest;
using System.Linq;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ReportPresenters.ResultsPresenters
{
    public class MetricCourseByDepartmentResultPresenter : IReportResultPresenter
    {
        private readonly IPresenter<DomainModel.DevicesAndDepartments.Department, Department> _departmentPresenter;
        private readonly IDepartmentRepositoryWithDeleted _departmentRepository;
        private readonly IJsonObjectSerializer _jsonObjectSerializer;

        public MetricCourseByDepartmentResultPresenter(IJsonObjectSerializer jsonObjectSerializer,
            IDepartmentRepositoryWithDeleted departmentRepository, IPresenter<DomainModel.DevicesAndDepartments.Department, Department> departmentPresenter)
        {
            _jsonObjectSerializer = jsonObjectSerializer;
            _departmentRepository = departmentRepository;
            _departmentPresenter = departmentPresenter;
        }

        public string Present(string resultJson)
        {
            var listReport = _jsonObjectSerializer.Deserialize<ExtendMetricCourseResult>(resultJson);

            foreach (var item in listReport.Items)
            {
                if (item.Identifier != null)
                {
                    // The identifier arrives as a JSON value; its string form must parse as an
                    // integer, or int.Parse throws.
                    var departmentId = int.Parse(item.Identifier.ToString());
                    // Including deleted departments means a department removed after the report
                    // ran still resolves; the set is enumerated once per item.
                    var department = _departmentRepository.GetAllWithDeleted().FirstOrDefault(d => d.Id == departmentId);
                    // An unknown id becomes null instead of throwing, as in the assignee
                    // presenter.
                    item.Identifier = department == null ? null : _departmentPresenter.Present(department);
                }
            }

            return _jsonObjectSerializer.SerializeCleanWithoutIgnoredProperties(listReport);
        }
    }
}
