/*
 * Builds the most-productive-user response from a productivity summary. Its time figures are
 * copied. The user is reloaded by the summary's user id from the local repository, deleted users
 * included, and then presented. An alert flag is derived from two settings, which are fetched
 * again on every Present call rather than once in the constructor.
 */
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.Settings;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.BusinessView;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.Presenters
{
    public class ProductivityUsersMostProductiveModelPresenter
        : IHandlePresenter<UserProductivitySummary, ProductivityUsersMostProductivityIndexModel>
    {
        private readonly ISettingsService _settingsService;
        private readonly IHandlePresenter<Tallarel.BusinessView.DomainModel.Users.User, EventHub.Model.Response.Helpdesk.UserModel> _userPresenter;
        private readonly ILocalUserRepository _localUserRepository;

        public ProductivityUsersMostProductiveModelPresenter(
            ISettingsService settingsService,
            IHandlePresenter<Tallarel.BusinessView.DomainModel.Users.User, EventHub.Model.Response.Helpdesk.UserModel> userPresenter,
            ILocalUserRepository localUserRepository)
        {
            _settingsService = settingsService;
            _userPresenter = userPresenter;
            _localUserRepository = localUserRepository;
        }

        public ProductivityUsersMostProductivityIndexModel Present(UserProductivitySummary presentable)
        {
            var threshold = (int) _settingsService.Get(SettingsKey.ProductivityAlertThreshold).Value;
            var alertsEnabled = (bool) _settingsService.Get(SettingsKey.ProductivityAlertEnabled).Value;
            // ProductivityIndex is scaled by 100 before it is compared with the threshold. With
            // index 0.72 and threshold 80, 72 < 80 sets the below-threshold flag; with index 0.85,
            // 85 < 80 is false. When alerts are disabled the flag is always false, whatever the
            // index.
            return new ProductivityUsersMostProductivityIndexModel
            {
                ProductivityIndex = presentable.ProductivityIndex,
                ActivityTime = presentable.ActivityTime,
                AwayTime = presentable.AwayTime,
                ProductiveTime = presentable.ProductiveTime,
                TotalWorkTime = presentable.TotalWorkTime,
                User = _userPresenter.Present(_localUserRepository.GetWithDeleted(presentable.User.Id)),
                BelowProductivityAlertThreshold = alertsEnabled && presentable.ProductivityIndex * 100 < threshold
            };
        }
    }
}
