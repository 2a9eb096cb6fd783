/*
 * Decides whether an application or website id is an exception for a user. It resolves the user's
 * group ids and asks the activity-exceptions repository about those groups. Both methods hand the
 * lookup to ITimeCacheService as a delegate, and the service decides when to call it. Inside the
 * delegate, the last user id and that user's group ids are kept in instance fields that both
 * methods share, so consecutive checks for the same user reuse the group ids already loaded.
 */
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.BusinessView.ActivityExceptions;
using Tallarel.BusinessView.Domain;
using Tallarel.BusinessView.Domain.Extensions;
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.BusinessView.Productivity.Helper
{
    public class ProductivityQueryHelper
    {
        private readonly ITimeCacheService _timeCacheService;
        private readonly IActivityExceptionsRepository _activityExceptionsRepository;
        private readonly ILocalUserRepository _localUserRepository;
        /// <summary>
        /// These record the user whose group ids were loaded last; _groupIds belongs to _userId.
        /// Both exception checks read and update them.
        /// </summary>
        private int? _userId;
        private int[] _groupIds;

        public ProductivityQueryHelper(
            ITimeCacheService timeCacheService,
            IActivityExceptionsRepository activityExceptionsRepository,
            ILocalUserRepository localUserRepository)
        {
            _timeCacheService = timeCacheService;
            _activityExceptionsRepository = activityExceptionsRepository;
            _localUserRepository = localUserRepository;
        }

        public Task<bool> IsAppException(int userId, int appId)
        {
            return _timeCacheService.IsAppException(userId, appId, async () =>
            {
                // Group ids are reloaded only when the user changes. Checks for user 5 then user 5
                // reuse the stored array; checks for user 5 then user 7 load user 7's groups.
                if (_userId == null || _userId.Value != userId)
                {
                    _userId = userId;
                    _groupIds = await _timeCacheService.GetAllGroupIds(userId, async () =>
                    {
                        // This reads every group in the user's AllGroups collection. If no local
                        // user has this id, the result is an empty array.
                        return await _localUserRepository.GetAll()
                            .Where(x => x.Id == userId)
                            .SelectMany(x => x.AllGroups)
                            .Select(g => g.UserGroupId)
                            .ToArrayAsync();
                    });
                }

                return await _activityExceptionsRepository.IsAppException(_groupIds, appId);
            });
        }

        public Task<bool> IsWebException(int userId, int appId)
        {
            return _timeCacheService.IsWebException(userId, appId, async () =>
            {
                // This uses the same per-user reuse of group ids as the app check, so an app check
                // followed by a web check for the same user loads the groups only once.
                if (_userId == null || _userId.Value != userId)
                {
                    _userId = userId;
                    _groupIds = await _timeCacheService.GetAllGroupIds(userId, async () =>
                    {
                        return await _localUserRepository.GetAll()
                            .Where(x => x.Id == userId)
                            .SelectMany(x => x.AllGroups)
                            .Select(g => g.UserGroupId)
                            .ToArrayAsync();
                    });
                }

                return await _activityExceptionsRepository.IsWebException(_groupIds, appId);
            });
        }
    }
}
