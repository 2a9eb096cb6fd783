/*
 * Turns a usage record with exception details into the REST activity entry, presenting its
 * application through the injected presenter and converting each exception's group with
 * ToSimpleRest. A null exception list gives an empty ExceptionGroups list rather than null.
 * Exceptions whose groups share a name keep their input order, since OrderBy is a stable sort.
 */
using Tallarel.BusinessView.Domain.Model.Users.Group.Rest;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.RestModels.Resources.Applications;
using Tallarel.BusinessView.RestModels.Resources.Productivity;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.UsersProductivityPresenters
{
    using Application = Tallarel.BusinessView.RestModels.Resources.Applications.Application;
    /// <summary>
    /// Usage entry with the groups that hold exceptions for the application, sorted by group name.
    /// </summary>
    public class UnifiedApplicationUsageWithExceptionsDetailsPresenter : IPresenter<UnifiedApplicationUsageWithExceptionsDetails, ApplicationActivityDetailsWithExceptionsGroups>
    {
        /// <summary>
        /// Present calls this once per usage, passing whatever Application holds, including null.
        /// </summary>
        private readonly IPresenter<UnifiedApplication, Application> _applicationPresenter;

        /// <summary>
        /// The presenter is stored as given and used on every later Present call.
        /// </summary>
        public UnifiedApplicationUsageWithExceptionsDetailsPresenter(IPresenter<UnifiedApplication, Application> applicationPresenter)
        {
            _applicationPresenter = applicationPresenter;
        }

        /// <summary>
        /// The application is presented with no null check, unlike the other usage presenters.
        /// </summary>
        public ApplicationActivityDetailsWithExceptionsGroups Present(UnifiedApplicationUsageWithExceptionsDetails presentable) =>
            new ApplicationActivityDetailsWithExceptionsGroups
            {
                Application = _applicationPresenter.Present(presentable.Application),
                Time = presentable.Duration,
                IsException = presentable.IsException,
                ExceptionGroups = presentable.ActivityExceptions != null
                                ? presentable.ActivityExceptions.OrderBy(exc => exc.Group.Name).Select(exc => exc.Group.ToSimpleRest()).ToList()
                                : new List<SimpleGroup>()
            };
    }
}
