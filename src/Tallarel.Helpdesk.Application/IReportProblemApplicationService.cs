/*
 * Declares sending feedback from a user with a description and version, where subject and view URL
 * are optional. Also declares a configuration that exposes the feedback email address.
 */
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Application
{
    public interface IReportProblemApplicationService
    {
        void SendFeedback(User reporter, string description, string version, string subject = null, string viewUrl = null);
    }

    public interface IReportProblemConfig
    {
        string FeedbackEmail { get; }
    }
}
