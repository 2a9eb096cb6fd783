/*
 * Lets workers and administrators submit a problem report: the caller's user and the bound
 * description, version, subject and view URL go to SendFeedback, then the unit of work saves.
 */
using Tallarel.Helpdesk.Application;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels;
using Tallarel.Helpdesk.UnitOfWork;
using Nancy;
using Nancy.ModelBinding;

namespace Tallarel.Helpdesk.RestApi.Modules
{
    public class ReportProblemModule : NancyModule
    {
        public ReportProblemModule(IReportProblemApplicationService reportProblemApplicationService, IUnitOfWork unitOfWork) : base("report-problem")
        {
            Post["/"] = _ =>
            {
                var user = this.RequireUserRole(UserRole.Administrator, UserRole.Worker);

                var problem = this.Bind<ReportProblemModel>();

                reportProblemApplicationService.SendFeedback(user.User, problem.Description, problem.Version, problem.Subject, problem.ViewUrl);

                // SaveChanges runs only after SendFeedback returns, so a throw there skips saving
                // and no 200 is sent.
                unitOfWork.SaveChanges();

                return HttpStatusCode.OK;
            };
        }
    }
}
