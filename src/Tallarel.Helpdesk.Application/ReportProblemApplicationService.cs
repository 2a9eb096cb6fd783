namespace Tallarel.Helpdesk.Application
{
    using System;

    using Tallarel.Core.Domain;
    using Tallarel.Core.Domain.Model.Users.Helpdesk;
    using Tallarel.Helpdesk.DomainModel.Users;
    using Tallarel.Helpdesk.Email.DomainEvents;
    using Tallarel.HelpDesk.Domain;
    using Tallarel.nVision.Web.DomainCore.CoreModels;
    using Tallarel.nVision.Web.Exceptions;

    /// <inheritdoc cref="IReportProblemApplicationService"/>
    public class ReportProblemApplicationService : IReportProblemApplicationService
    {
        private readonly IReportProblemConfig _config;

        private readonly IOriginContext _originContext;
        private readonly IEventBus _eventBus;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportProblemApplicationService"/> class.
        /// </summary>
        /// <param name="originContext">The origin context.</param>
        /// <param name="config">HelpDesk's reporting configuration</param>
        /// <param name="eventBus">The event bus.</param>
        public ReportProblemApplicationService(IOriginContext originContext, IReportProblemConfig config, IEventBus eventBus)
        {
            this._originContext = originContext;
            this._config = config;
            this._eventBus = eventBus;
        }

        /// <inheritdoc />
        public void SendFeedback(User reporter, string description, string version, string subject = null, string viewUrl = null)
        {
            // Only the end-user role is rejected here; agents and admins may send feedback.
            // The role check runs before the description check, so an end user gets Forbidden even
            // with an empty description.
            if (reporter.UserRoleHd == UserRoleHd.EndUser)
                throw new ForbiddenException();
            Require.NotEmpty(description, () => new ArgumentException<string>("Description is empty"));

            // The sender email comes from the origin context's current user, not from the reporter
            // argument, which is used only for the role check. The recipient is the configured
            // feedback address.
            this._eventBus.Trigger(
                new ProblemReported(
                    ((CoreUser)this._originContext.CurrentUser()).Email,
                    description,
                    subject,
                    viewUrl,
                    this._config.FeedbackEmail,
                    version));
        }
    }
}
