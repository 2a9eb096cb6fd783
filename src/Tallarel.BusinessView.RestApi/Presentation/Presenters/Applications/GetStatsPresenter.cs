/*
 * Copies the three productivity-class counts from the domain statistics into the REST statistics
 * model, field for field, with no conversion.
 */
using Tallarel.BusinessView.DomainModel.DTO.Applications;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.Applications
{
    public class GetStatsPresenter : IPresenter<ApplicationStatisticsModel, RestModels.Application.ApplicationStatisticsModel>
    {
        public RestModels.Application.ApplicationStatisticsModel Present(ApplicationStatisticsModel presentable)
        {
            // The input must be non-null. Unproductive, productive and neutral counts pass through
            // unchanged, so the REST totals equal the domain totals.
            return new RestModels.Application.ApplicationStatisticsModel()
            {
                CountOfUnProductiveApps = presentable.CountOfUnProductiveApps,
                CountOfProductivityApps = presentable.CountOfProductivityApps,
                CountOfNeutralApps = presentable.CountOfNeutralApps,
            };
        }
    }
}
