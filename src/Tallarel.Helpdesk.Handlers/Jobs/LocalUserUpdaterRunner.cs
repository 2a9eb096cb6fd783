/*
 * Job that refreshes the local user cache: each Execute call hands off to the cache facade's
 * Refresh, so what gets reloaded, and how, is decided by that facade.
 */
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.Users.LocalUserCache;

namespace Tallarel.Helpdesk.Handlers.Jobs
{
    // ReSharper disable once UnusedMember.Global
    public class LocalUserUpdaterRunner : IExecutable
    {
        private readonly ILocalUserCacheFacade _localUserCacheFacade;

        public LocalUserUpdaterRunner(ILocalUserCacheFacade localUserCacheFacade)
        {
            _localUserCacheFacade = localUserCacheFacade;
        }

        public void Execute()
        {
            _localUserCacheFacade.Refresh();
        }
    }
}
