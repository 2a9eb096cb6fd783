/*
 * Rebuilds the metric overrun report parameter resource from stored Parameters. An optional metric
 * id is looked up in the metric repository and converted by the metric presenter. Assignee ids are
 * resolved against all users, deleted ones included, and converted by the user presenter. Dates
 * and assignment flags are copied as they are.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports;
using Tallarel.Helpdesk.RestModels.Resources;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ReportPresenters.ParametersPresenters.ServiceLevelAgreement
{
    public class MetricOverRunParametersPresenter : IPresenter<Parameters, MetricOverRunParameters>
    {
        private readonly IPresenter<Metric, Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.Metric>
            _metricPresenter;

        private readonly IMetricRepository _metricRepository;
        private readonly IPresenter<Tallarel.Helpdesk.DomainModel.Users.User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> _userPresenter;
        private readonly IUserService _userService;

        public MetricOverRunParametersPresenter(
            IPresenter<Metric, Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.Metric> metricPresenter,
            IPresenter<Tallarel.Helpdesk.DomainModel.Users.User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> userPresenter,
            IMetricRepository metricRepository,
            IUserService userService)
        {
            _userService = userService;
            _userPresenter = userPresenter;
            _metricRepository = metricRepository;
            _metricPresenter = metricPresenter;
        }

        public MetricOverRunParameters Present(Parameters presentable)
        {
            // A null MetricId gives a null Metric and never calls the repository. A non-null id is
            // passed straight to Get, so the result for an id with no metric depends on that
            // repository. Assignees follow the order the user service returns them, and ids with
            // no matching user are dropped.
            return new MetricOverRunParameters
            {
                ReportType = presentable.ReportType.ToString(),
                Metric = presentable.MetricId != null
                    ? _metricPresenter.Present(_metricRepository.Get(presentable.MetricId.Value))
                    : null,
                StartDate = presentable.StartDate,
                EndDate = presentable.EndDate,
                Unassigned = presentable.Unassigned,
                AllAssignees = presentable.AllAssignees,
                Assignees = _userService.GetUsersWithDeleted().Where(u => presentable.AssigneeIds.Contains(u.Id))
                    .ToArray().Select(u => _userPresenter.Present(u).AsUserExtended()).ToArray()
            };
        }
    }
}
