/*
 * Pairs a user's simple REST form with that user's time on an application. A missing duration is
 * reported as the type's default value, which is zero for a number.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.DTO.Users;
using Tallarel.BusinessView.RestModels.User;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.Applications;

public class UserUnifiedApplicationUsagePresenter : IPresenter<UserUnifiedApplicationUsage, UserApplicationUsage>
{
    public UserApplicationUsage Present(UserUnifiedApplicationUsage presentable)
    {
        return new UserApplicationUsage()
        {
            User = presentable.User.ToSimpleRest(),
            Duration = presentable.Duration ?? default,
        };
    }
}
