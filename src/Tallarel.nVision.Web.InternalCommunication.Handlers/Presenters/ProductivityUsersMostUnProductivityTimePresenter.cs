/*
 * Maps one user productivity summary to the model for the unproductive-time list, which carries
 * two separate alert flags. One is the productivity-index flag used by the other productivity
 * presenters. The other marks unproductive time over a configured limit. Four settings are read on
 * each Present call, and the user is fetched by id through GetWithDeleted before the injected user
 * presenter converts it.
 */
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.Settings;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.BusinessView;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.Presenters
{
    public class ProductivityUsersMostUnProductivityTimePresenter
        : IHandlePresenter<UserProductivitySummary, ProductivityUsersMostUnProductivityTimeModel>
    {
        private readonly ISettingsService _settingsService;
        private readonly IHandlePresenter<Tallarel.BusinessView.DomainModel.Users.User, EventHub.Model.Response.Helpdesk.UserModel> _userPresenter;
        private readonly ILocalUserRepository _localUserRepository;

        public ProductivityUsersMostUnProductivityTimePresenter(
            ISettingsService settingsService,
            IHandlePresenter<Tallarel.BusinessView.DomainModel.Users.User, EventHub.Model.Response.Helpdesk.UserModel> userPresenter,
            ILocalUserRepository localUserRepository)
        {
            _settingsService = settingsService;
            _userPresenter = userPresenter;
            _localUserRepository = localUserRepository;
        }

        public ProductivityUsersMostUnProductivityTimeModel Present(UserProductivitySummary presentable)
        {
            // The index flag is false whenever index alerts are disabled. Otherwise the index
            // times 100 must be strictly below this whole-percentage threshold.
            var treshold = (int) _settingsService.Get(SettingsKey.ProductivityAlertThreshold).Value;
            var isEnabled = (bool) _settingsService.Get(SettingsKey.ProductivityAlertEnabled).Value;
            // The setting is multiplied by 60 before comparing with UnProductiveTime, so both must
            // be in matching units; a setting of 30 gives a limit of 1800.
            var unproductivityThreshold = (int) _settingsService.Get(SettingsKey.UnProductiveAlertThreshold).Value * 60;
            // This switch governs only the unproductive-time flag and is independent of the index
            // alert, so both flags can be true for the same user.
            var unproductivityEnabled = (bool) _settingsService.Get(SettingsKey.UnProductiveAlertEnabled).Value;
                
            // With a setting of 10 the limit is 600: an UnProductiveTime of 600 leaves
            // UnproductiveTimeExceeded false and 601 sets it, because the comparison is strict.
            return new ProductivityUsersMostUnProductivityTimeModel
            {
                ActivityTime = presentable.ActivityTime,
                AwayTime = presentable.AwayTime,
                ProductiveTime = presentable.ProductiveTime,
                TotalWorkTime = presentable.TotalWorkTime,
                UnProductivityTime = presentable.UnProductiveTime,
                User = _userPresenter.Present(_localUserRepository.GetWithDeleted(presentable.User.Id)),
                ProductivityIndex = presentable.ProductivityIndex,
                BelowProductivityAlertThreshold = isEnabled && presentable.ProductivityIndex * 100 < treshold,
                UnproductiveTimeExceeded = unproductivityEnabled && presentable.UnProductiveTime > unproductivityThreshold
            };
        }
    }
}
