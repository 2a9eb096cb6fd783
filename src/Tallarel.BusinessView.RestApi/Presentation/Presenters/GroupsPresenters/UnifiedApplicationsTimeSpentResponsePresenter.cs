/*
 * Copies the five fields of a time-spent response one to one into the REST model, with no
 * conversion or renaming.
 */
using Tallarel.BusinessView.UnifiedApplications.Domain;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.GroupsPresenters
{
    public class UnifiedApplicationsTimeSpentResponsePresenter : IPresenter<UnifiedApplicationsTimeSpentResponse,
        UnifiedApplications.RestModel.UnifiedApplicationsTimeSpentResponse>
    {
        public UnifiedApplications.RestModel.UnifiedApplicationsTimeSpentResponse Present(UnifiedApplicationsTimeSpentResponse presentable)
        {
            // There is no null check, so a null input throws NullReferenceException instead of
            // returning null.
            return new UnifiedApplications.RestModel.UnifiedApplicationsTimeSpentResponse
            {
                Id = presentable.Id,
                TimeOfUse = presentable.TimeOfUse,
                Name = presentable.Name,
                IsExceptionInGroup = presentable.IsExceptionInGroup,
                CountOfUsersWithException = presentable.CountOfUsersWithException
            };
        }
    }
}
