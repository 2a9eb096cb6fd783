/*
 * Copies a domain productivity summary field by field into the REST summary; no values are
 * computed here.
 */
using Tallarel.BusinessView.DomainModel.Productivity;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.UsersProductivityPresenters
{
    public class ProductivitySummaryPresenter : IPresenter<ProductivitySummary, RestModels.Resources.Productivity.ProductivitySummary>
    {
        /// <summary>
        /// Two fields change name: TotalWorkTime is published as TotalTime and ActivityTime as
        /// WorkTime, while the other six keep their names.
        /// </summary>
        public RestModels.Resources.Productivity.ProductivitySummary Present(ProductivitySummary presentable) => new RestModels.Resources.Productivity.ProductivitySummary
        {
            ProductivityIndex = presentable.ProductivityIndex,
            ProductiveTime = presentable.ProductiveTime,
            UnProductiveTime = presentable.UnProductiveTime,
            NeutralTime = presentable.NeutralTime,
            TotalTime = presentable.TotalWorkTime,
            AwayTime = presentable.AwayTime,
            WorkTime = presentable.ActivityTime,
            PrivateTime = presentable.PrivateTime
        };
    }
}
