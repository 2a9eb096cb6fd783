/*
 * Authenticates access to a shared dashboard by its link, then by either an existing session id or
 * the share token. A valid session for the same dashboard returns only the dashboard id. Otherwise
 * the token must equal the decrypted share token, and a new session with a fresh Guid and UTC
 * creation time is added to the dashboard's Sessions, with its id returned in "N" form.
 * GetCurrentSession and LogOut parse the session id and delegate to the dashboard repository.
 */
namespace Tallarel.SecurityDashboard.Dashboard
{
    using Tallarel.Core.Domain;
    using Tallarel.nVision.Web.Exceptions;
    using Tallarel.SecurityDashboard.Cryptography;
    using Tallarel.SecurityDashboard.DomainModel.Dashboard;
    using System;

    public class SharedDashboardAuthenticationService : ISharedDashboardAuthenticationService
    {
        private readonly IDashboardRepository _dashboardRepository;
        private readonly IShareDashboardRepository _shareDashboardRepository;
        private readonly ITokenService _tokenService;

        public SharedDashboardAuthenticationService(
            IDashboardRepository dashboardRepository,
            IShareDashboardRepository shareDashboardRepository,
            ITokenService tokenService)
        {
            _dashboardRepository = dashboardRepository;
            _tokenService = tokenService;
            _shareDashboardRepository = shareDashboardRepository;
        }

        public DashboardAuthentication Authenticate(string link, string token, string sessionId)
        {
            var sharedDashboard = _shareDashboardRepository.Get(link);
            // An unknown, locked or deleted link gives UnauthorizedException, while a dashboard
            // that is found but not shared gives ForbiddenException.
            Require.IsFalse<UnauthorizedException>(sharedDashboard == null, () => new UnauthorizedException());

            if (sharedDashboard.ShareEnabled == false)
            {
                throw new ForbiddenException();
            }

            var sessionIdIsEmpty = string.IsNullOrEmpty(sessionId);
            if (sessionIdIsEmpty && string.IsNullOrEmpty(token))
            {
                throw new UnauthorizedException();
            }

            // A session that exists but belongs to another dashboard does not fail here; control
            // falls through to the token check below.
            if (!sessionIdIsEmpty)
            {
                if (!SessionIdHelper.ValidateSessionId(sessionId))
                {
                    throw new UnauthorizedException();
                }

                var session = _dashboardRepository.GetSession(SessionIdHelper.ParseSessionId(sessionId));
                if (session == null)
                {
                    throw new UnauthorizedException();
                }

                if (session.Dashboard.Id == sharedDashboard.Id) 
                {
                    return new DashboardAuthentication { IdDashboard = sharedDashboard.Id };
                }
            }

            // This is reached with no session id, or with a session for a different dashboard. Any
            // token that differs from the decrypted one is rejected.
            var sharedDashboardToken = _tokenService.Decrypt(sharedDashboard.ShareTokenRID, sharedDashboard.ShareToken);

            if (sharedDashboardToken != token)
            {
                throw new UnauthorizedException();
            }

            // Each successful token login adds a new session, even if the caller already had one.
            var sessionData = Guid.NewGuid();
            sharedDashboard.Sessions.Add(new SharedDashboardSession
            {
                Id = sessionData,
                CreationDateTime = DateTime.UtcNow
            });

            return new DashboardAuthentication
            {
                IdSession = SessionIdHelper.ToSessionString(sessionData),
                IdDashboard = sharedDashboard.Id
            };
        }

        /// <summary>
        /// A malformed id fails inside ParseSessionId before the repository is called.
        /// </summary>
        public SharedDashboardSession GetCurrentSession(string sessionId)
        {
            return _dashboardRepository.GetSession(SessionIdHelper.ParseSessionId(sessionId));
        }

        public void LogOut(string sessionId)
        {
            _dashboardRepository.DeleteSession(SessionIdHelper.ParseSessionId(sessionId));
        }
    }
}
