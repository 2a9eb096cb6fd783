/*
 * Reads per-user activity for productivity reports by filtering daily application, website and
 * private-activity records to a list of user ids and a time window. The application summary is
 * cached per user through the time cache service. Repositories and the cache service are set once
 * in the constructor and only read afterwards. The application and website queries are returned
 * unexecuted, so they run when the caller enumerates them, while private time is fetched here.
 */
using Tallarel.BusinessView.ActivityExceptions;
using Tallarel.BusinessView.Applications;
using Tallarel.BusinessView.Domain.Extensions;
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.Productivity.Helper;
using Tallarel.BusinessView.Websites;
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.nVision.Web.DomainCore.CoreModels;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.PrivateActivities;

namespace Tallarel.BusinessView.Productivity
{
    public partial class ProductivityServiceCore : IProductivityServiceCore
    {
        /// <summary>
        /// Each key format is "prefix_cacheKey_from_to". The numeric prefix keeps different queries
        /// apart when they share a caller key and range: cacheKey "abc" gives "4_abc_" followed by
        /// the two dates as string.Format renders them.
        /// </summary>
        private const string GetUsersProductivityDataInDateRangeKey = "1_{0}_{1}_{2}";
        private const string UsersProductivityInTimeUnitsForDateRangeKey = "2_{0}_{1}_{2}";
        private const string GetWebsitesActivitySummaryKey = "3_{0}_{1}_{2}";
        private const string GetApplicationsActivitySummaryKey = "4_{0}_{1}_{2}";

        private readonly IActivityExceptionsRepository _activityExceptionsRepository;
        private readonly ILocalUserRepository _localUserRepository;
        private readonly IPrivateActivityUnitsRepository _privateActivityUnitsRepository;
        private readonly IUserDailyApplicationActivityRepository _userDailyApplicationActivityRepository;
        private readonly IUserDailyWebsiteActivityRepository _userDailyWebsiteActivityRepository;
        private readonly ITimeCacheService _timeCacheService;
        private ProductivityQueryHelper _pCalc;

        public ProductivityServiceCore(
            IUserDailyApplicationActivityRepository userDailyApplicationActivityRepository,
            IUserDailyWebsiteActivityRepository userDailyWebsiteActivityRepository,
            IActivityExceptionsRepository activityExceptionsRepository,
            ILocalUserRepository localUserRepository,
            IPrivateActivityUnitsRepository privateActivityUnitsRepository,
            ITimeCacheService timeCacheService)
        {
            _userDailyApplicationActivityRepository = userDailyApplicationActivityRepository;
            _userDailyWebsiteActivityRepository = userDailyWebsiteActivityRepository;
            _activityExceptionsRepository = activityExceptionsRepository;
            _localUserRepository = localUserRepository;
            _privateActivityUnitsRepository = privateActivityUnitsRepository;
            _timeCacheService = timeCacheService;
        }

        public async Task<IList<UnifiedApplicationActivity>> GetApplicationsActivitySummary(string cacheKey, IList<int> userIds, DateTime from, DateTime to)
        {
            // A null or empty cacheKey passes a null key instead of a formatted one. ToList turns
            // the result into a concrete list before it is handed to the cache service.
            return await _timeCacheService.GetOrGenerateForUser(
                userIds,
                string.IsNullOrEmpty(cacheKey)
                    ? null
                    : string.Format(GetApplicationsActivitySummaryKey, cacheKey, from, to),
                async () => (await GetApplicationsActivity(userIds, from, to)).ToList());
        }

        /// <summary>
        /// Both ends of the range are inclusive here, so records starting exactly at `to` are
        /// included.
        /// </summary>
        public IQueryable<UserDailyApplicationActivity> GetUsersDailyApplicationActivity(IList<int> userIds, DateTime from, DateTime to)
        {
            return _userDailyApplicationActivityRepository.GetAll()
                .Where(w => userIds.Contains(w.UserId) && w.StartOfUnit >= from &&
                            w.StartOfUnit <= to);
        }

        public IList<UserPrivateTimeSummary> GetUsersDailyPrivateActivity(IList<int> userIds, DateTime from, DateTime to)
        {
            // Unlike the application and website queries, this range excludes `to`: records must
            // start at or after `from` and strictly before `to`.
            var privateTimeByUsers = _privateActivityUnitsRepository.GetAll()
                .Where(w => userIds.Contains(w.UserId) && w.StartOfUnit >= from && w.StartOfUnit < to);

            // The GroupJoin with DefaultIfEmpty acts as a left join, so each requested user that
            // exists gets one summary row even with no private units. The int? cast on Duration
            // lets Sum give a nullable total for that case. For example, units of 30 and 45 for
            // one user give a TotalTime of 75.
            var privateUserTimeSummary =
                _localUserRepository.GetAll()
                    .Where(u => userIds.Contains(u.Id))
                    .GroupJoin(privateTimeByUsers, x => x.Id, x => x.UserId,
                        (user, units) => new { user, units })
                    .SelectMany(x => x.units.DefaultIfEmpty(),
                        (x, y) => new { Id = x.user.Id, Duration = y.Duration })
                    .GroupBy(x => x.Id)
                    .Select(g =>
                        new UserPrivateTimeSummary
                        {
                            UserId = g.Key,
                            TotalTime = g.Sum(a => (int?)a.Duration)
                        }
                    );

            // ToList runs the whole join and grouping now, so callers get a finished list rather
            // than a query.
            return privateUserTimeSummary.ToList();
        }

        /// <summary>
        /// Uses the same inclusive range as the application query, so both daily sources cover the
        /// same days.
        /// </summary>
        public IQueryable<UserDailyWebsiteActivity> GetUsersDailyWebsiteActivity(IList<int> userIds, DateTime from, DateTime to)
        {
            return _userDailyWebsiteActivityRepository.GetAll()
                .Where(w => userIds.Contains(w.UserId) && w.StartOfUnit >= from &&
                            w.StartOfUnit <= to);
        }
    }
}
