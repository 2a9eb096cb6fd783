/*
 * Maps one user productivity summary to the model for the least-productive list. It copies the
 * index and the time totals, and gets the user by id from GetWithDeleted, which the injected user
 * presenter then converts. It also sets the below-threshold flag from two settings. No values are
 * cached between items: both services are called again on every Present call.
 */
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.Settings;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.BusinessView;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.Presenters
{
    public class ProductivityUsersMostUnProductiveModelPresenter
        : IHandlePresenter<UserProductivitySummary, ProductivityUsersMostUnProductivityIndexModel>
    {
        /// <summary>
        /// Supplies the alert threshold and the on/off switch, read fresh for each summary.
        /// </summary>
        private readonly ISettingsService _settingsService;
        /// <summary>
        /// Converts the local user returned by the repository into the response's user model.
        /// </summary>
        private readonly IHandlePresenter<Tallarel.BusinessView.DomainModel.Users.User, EventHub.Model.Response.Helpdesk.UserModel> _userPresenter;
        private readonly ILocalUserRepository _localUserRepository;

        public ProductivityUsersMostUnProductiveModelPresenter(
            ISettingsService settingsService,
            IHandlePresenter<Tallarel.BusinessView.DomainModel.Users.User, EventHub.Model.Response.Helpdesk.UserModel> userPresenter,
            ILocalUserRepository localUserRepository)
        {
            _settingsService = settingsService;
            _userPresenter = userPresenter;
            _localUserRepository = localUserRepository;
        }

        /// <summary>
        /// Same alert rule as the most-productive list: index times 100 compared with a
        /// whole-percentage threshold, and only when alerts are enabled.
        /// </summary>
        public ProductivityUsersMostUnProductivityIndexModel Present(UserProductivitySummary presentable)
        {
            // The comparison below is strict: an index of 0.5 against a threshold of 50 gives 50 <
            // 50, which is false, so that user is not flagged.
            var treshold = (int) _settingsService.Get(SettingsKey.ProductivityAlertThreshold).Value;
            // When this switch is off, the flag is false whatever the index.
            var isEnabled = (bool) _settingsService.Get(SettingsKey.ProductivityAlertEnabled).Value;
            return new ProductivityUsersMostUnProductivityIndexModel
            {
                ProductivityIndex = presentable.ProductivityIndex,
                AwayTime = presentable.AwayTime,
                ActivityTime = presentable.ActivityTime,
                TotalWorkTime = presentable.TotalWorkTime,
                ProductiveTime = presentable.ProductiveTime,
                User = _userPresenter.Present(_localUserRepository.GetWithDeleted(presentable.User.Id)),
                BelowProductivityAlertThreshold = isEnabled && presentable.ProductivityIndex * 100 < treshold
            };
        }
    }
}
