/*
 * Finds dashboards by share link and changes their sharing state and share token. ShareDashboard
 * first applies the activate flag and raises an enable or disable event on the event bus. Then, if
 * a token is given, it validates the token, raises a token-changed event when the token differs
 * from the stored one, and stores it encrypted along with the rid the token service returns.
 * Events carry the dashboard id and the origin from the origin context.
 */
namespace Tallarel.SecurityDashboard.Dashboard
{
    using System.Linq;

    using Tallarel.Core.Domain;
    using Tallarel.nVision.Web.Exceptions;
    using Tallarel.SecurityDashboard.Cryptography;
    using Tallarel.SecurityDashboard.Domain;
    using Tallarel.SecurityDashboard.DomainModel;
    using Tallarel.SecurityDashboard.DomainModel.DomainEvents;
    using Tallarel.SecurityDashboard.DomainModel.Users;

    public class ShareDashboardRepository : IShareDashboardRepository
    {
        private readonly IDashboardContext _dashboardContext;
        private readonly IEventBus _eventBus;
        private readonly IOriginContext _originContext;
        private readonly ITokenService _tokenService;

        public ShareDashboardRepository(
            IDashboardContext dashboardContext,
            IEventBus eventBus,
            ITokenService tokenService,
            IOriginContext originContext)
        {
            _dashboardContext = dashboardContext;
            _tokenService = tokenService;
            _eventBus = eventBus;
            _originContext = originContext;
        }

        public DomainModel.Dashboard.Dashboard Get(string link)
        {
            // Locked or deleted dashboards are never returned. SingleOrDefault yields null when
            // nothing matches and throws if more than one dashboard matches.
            var dashboard = _dashboardContext.Dashboards.SingleOrDefault(x => !x.Locked && !x.Deleted && x.ShareLink == link);

            return dashboard;
        }

        public void ShareDashboard(DomainModel.Dashboard.Dashboard dashboard, bool? activate, string token)
        {
            // A null activate leaves ShareEnabled untouched, so only the token part below runs.
            if (activate.HasValue && activate.Value)
            {
                Require.IsTrue(!dashboard.ShareEnabled, () =>new ArgumentException<DomainModel.Dashboard.Dashboard>("Dashboard is already shared!"));

                // A first-time share needs a token of four or more ASCII letters or digits: "ab12"
                // passes, while "ab-1" and "abc" fail. If a token is already stored, an empty
                // token keeps it.
                if (string.IsNullOrEmpty(dashboard.ShareToken))
                {
                    if (string.IsNullOrEmpty(token)) throw new ArgumentException<DomainModel.Dashboard.Dashboard>("Token is required");
                    if (!System.Text.RegularExpressions.Regex.IsMatch(token, "^[a-zA-Z0-9]{4,}$")) throw new ArgumentException<DomainModel.Dashboard.Dashboard>("Token contains invalid characters!");
                }

                dashboard.ShareEnabled = true;
                _eventBus.Trigger(new DashboardShareEnabled(dashboard.Id, _originContext.Origin));
            }

            else if (activate.HasValue && !activate.Value)
            {
                dashboard.ShareEnabled = false;
                _eventBus.Trigger(new DashboardShareDisabled(dashboard.Id, _originContext.Origin));
            }

            if (!string.IsNullOrEmpty(token))
            {
                // Passing activate false together with a token reaches this with ShareEnabled
                // false, so the call is rejected.
                Require.IsTrue(dashboard.ShareEnabled,() => new ArgumentException<DomainModel.Dashboard.Dashboard>("Dashboard is not shared"));
                if (!System.Text.RegularExpressions.Regex.IsMatch(token, "^[a-zA-Z0-9]{4,}$")) throw new ArgumentException<DomainModel.Dashboard.Dashboard>("Token contains invalid characters!");

                // The stored token is decrypted with its rid for the comparison. No event fires
                // when a token is stored for the first time or when the same token is given again.
                if (!string.IsNullOrEmpty(dashboard.ShareToken) && token != _tokenService.Decrypt(dashboard.ShareTokenRID, dashboard.ShareToken))
                {
                    _eventBus.Trigger(new DashboardShareTokenChanged(dashboard.Id, _originContext.Origin));
                }

                // Even an unchanged token is encrypted again, so ShareToken and ShareTokenRID are
                // replaced together.
                dashboard.ShareToken = _tokenService.Encrypt(out var rid, token);
                dashboard.ShareTokenRID = rid;
            }
        }
    }
}
