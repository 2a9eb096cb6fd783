/*
 * Builds the activity report parameter resource from stored report Parameters. Scalar fields are
 * copied directly. The selected user ids are resolved into full user resources by loading every
 * user, deleted ones included, and passing the matching users through the injected user presenter.
 */
using System.Linq;
using Tallarel.Helpdesk.Reports.ActivitiesReport;
using Tallarel.Helpdesk.RestModels.Resources;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ReportPresenters.ParametersPresenters
{
    public class ActivityReportParametersPresenter : IPresenter<Parameters, ActivityReportParameters>
    {
        private readonly IPresenter<Tallarel.Helpdesk.DomainModel.Users.User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> _userPresenter;
        private readonly IUserService _userService;

        public ActivityReportParametersPresenter(
            IUserService userService,
            IPresenter<Tallarel.Helpdesk.DomainModel.Users.User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> userPresenter)
        {
            _userService = userService;
            _userPresenter = userPresenter;
        }

        public ActivityReportParameters Present(Parameters presentable)
        {
            // Users come out in the order GetUsersWithDeleted returns them, not the order of
            // UserIds. An id with no matching user is dropped, and a repeated id still gives one
            // entry. Example: UserIds [7, 3, 99], with users 3 and 7 present, gives two users.
            return new ActivityReportParameters
            {
                ReportType = presentable.ReportType.ToString(),
                StartDate = presentable.StartDate,
                EndDate = presentable.EndDate,
                AllUsers = presentable.AllUsers,
                Users = _userService.GetUsersWithDeleted().Where(u => presentable.UserIds.Contains(u.Id)).ToArray().Select(u => _userPresenter.Present(u).AsUserExtended()).ToArray(),
            };
        }
    }
}
