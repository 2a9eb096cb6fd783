/*
 * Maps one user's time-of-use entry to REST. Activity time and the exception flag are copied, and
 * the user is reduced by the ToSimpleRest extension from the imported users DTO namespace.
 */
using Tallarel.BusinessView.DomainModel.DTO.Users;
using Tallarel.BusinessView.UnifiedApplications.Domain;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.GroupsPresenters
{
    public class
        UnifiedApplicationsTimeOfUseUserPresenter : IPresenter<UnifiedApplicationsTimeOfUseUser,
            UnifiedApplications.RestModel.UnifiedApplicationsTimeOfUseUser>
    {
        public UnifiedApplications.RestModel.UnifiedApplicationsTimeOfUseUser Present(
            UnifiedApplicationsTimeOfUseUser presentable)
        {
            // Target-typed new creates the REST UnifiedApplicationsTimeOfUseUser declared as the
            // return type.
            return new()
            {
                ActivityTime = presentable.ActivityTime,
                IsException = presentable.IsException,
                User = presentable.User.ToSimpleRest(),
            };
        }
    }
}
