/*
 * Copies one time unit of a user's productivity into the REST model. Each field is carried over
 * unchanged; TotalWorkTime is renamed to TotalTime, and UnproductiveTime becomes UnProductiveTime.
 */
using Tallarel.BusinessView.DomainModel.Productivity;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.UsersProductivityPresenters
{
    public class UserProductivityInTimeUnitPresenter : IPresenter<UserProductivityInTimeUnit, RestModels.Resources.Productivity.UserProductivityInTimeUnit>
    {
        public RestModels.Resources.Productivity.UserProductivityInTimeUnit Present(UserProductivityInTimeUnit presentable)
        {
            // Nothing is recomputed here: ProductivityIndex is copied as stored, not derived from
            // the time fields. A null input throws NullReferenceException.
            return new RestModels.Resources.Productivity.UserProductivityInTimeUnit
            {
                StartOfUnit = presentable.StartOfUnit,
                TotalTime = presentable.TotalWorkTime,
                AwayTime = presentable.AwayTime,
                ProductiveTime = presentable.ProductiveTime,
                NeutralTime = presentable.NeutralTime,
                UnProductiveTime = presentable.UnproductiveTime,
                ProductivityIndex = presentable.ProductivityIndex,
                ActivityTime = presentable.ActivityTime,
                PrivateTime = presentable.PrivateTime,
            };
        }
    }
}
