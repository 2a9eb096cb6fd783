/*
 * Builds per-user productivity summaries for a date range by merging website and application
 * activity with work time, private time and the local user list. The whole computation runs in a
 * generator passed to the time cache service, keyed by the caller's cache key and the range.
 * Activity entries are grouped by user and summed by productivity level. They are then
 * inner-joined in turn with summed work time, local users and private time, so a user appears only
 * when present in all four sources.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using Tallarel.BusinessView.Applications;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.BusinessView.Domain.Extensions;
using Tallarel.BusinessView.DomainModel.DTO.Users;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.Websites;

namespace Tallarel.BusinessView.Productivity
{
    public partial class ProductivityServiceCore : IProductivityServiceCore
    {
        public async Task<IList<UserProductivitySummary>> GetUsersProductivityDataInDateRange(string cacheKey, IList<int> userIds, DateTime from, DateTime to)
        {
            // An empty or null cacheKey gives a null key; otherwise the key combines cacheKey with
            // from and to, so each range gets its own key. The same cacheKey is also passed to the
            // website and application summaries below.
            var result = await _timeCacheService.GetOrGenerateForUser(userIds,
                string.IsNullOrEmpty(cacheKey) ? null : string.Format(GetUsersProductivityDataInDateRangeKey, cacheKey, from, to),
                async () =>
                {
                    // The full local user list is loaded so the join below can attach each user's
                    // record; activity for an id with no local user drops out.
                    var allUsers = _localUserRepository.GetAll();
                    var userWorkTimes = GetUsersWorkTimesInDateRange(userIds, from, to);
                    // Website and application summaries are awaited one after the other and later
                    // concatenated, so both share one entry shape with UserId, Duration,
                    // IsException and Application.Productivity.
                    var websitesActivitySummary = await GetWebsitesActivitySummary(cacheKey, userIds, from, to);
                    var applicationsActivitySummary = await GetApplicationsActivitySummary(cacheKey, userIds, from, to);

                    // Private time is joined as an inner join, so a user without an entry here is
                    // left out, while an entry with a null TotalTime yields 0.
                    var privateTime = GetUsersDailyPrivateActivity(userIds, from, to);

                    // Exception entries count as productive whatever their level, while the
                    // unproductive and neutral sums skip them. The index that reaches the output
                    // is the one computed in the work-time join with a double cast: 1800
                    // productive out of 3600 activity gives 0.5, and zero activity gives 0. Away
                    // time is work time minus activity, clamped at 0: 28800 work with 25200
                    // activity gives 3600, while 30000 activity gives 0.
                    return websitesActivitySummary
                        .Concat(applicationsActivitySummary)
                        .GroupBy(a => a.UserId)
                        .Select(a => new
                        {
                            UserId = a.Key,
                            ProductiveTime = a.Sum(x => (x.IsException || x.Application.Productivity == ProductivityLevel.Productive) ? x.Duration : 0),
                            UnProductiveTime = a.Sum(x => (!x.IsException && x.Application.Productivity == ProductivityLevel.UnProductive) ? x.Duration : 0),
                            NeutralTime = a.Sum(x => (!x.IsException && x.Application.Productivity == ProductivityLevel.Neutral) ? x.Duration : 0),
                            TotalTime = a.Sum(x => x.Duration)
                        })
                        .Select(a => new {
                            a.UserId,
                            a.ProductiveTime,
                            a.UnProductiveTime,
                            a.NeutralTime,
                            a.TotalTime,
                            ProductivityIndex = (a.TotalTime != 0 ? (a.ProductiveTime / a.TotalTime) : 0)
                        })
                        .Join(
                            userWorkTimes.GroupBy(a => a.UserId).Select(a => new
                            {
                                UserId = a.Key,
                                TotalTime = a.Sum(x => x.TotalTime),
                            }),
                            a => a.UserId,
                            t => t.UserId,
                            (a, t) => new
                            {
                                a.UserId,
                                a.ProductiveTime,
                                a.UnProductiveTime,
                                a.NeutralTime,
                                a.TotalTime,
                                ProductivityIndex = (a.TotalTime != 0 ? (a.ProductiveTime / (double)a.TotalTime) : 0),
                                TimeInWork = t.TotalTime
                            })
                        .Join(
                            allUsers,
                            a => a.UserId,
                            u => u.Id,
                            (a, u) => new
                            {
                                User = u,

                                a.ProductiveTime,
                                a.UnProductiveTime,
                                a.NeutralTime,
                                a.TotalTime,
                                AwayTime = (a.TimeInWork - a.TotalTime),
                                a.ProductivityIndex,
                                a.TimeInWork,
                            })
                        .Join(
                            privateTime,
                            a => a.User.Id,
                            summary => summary.UserId,
                            (a,s) => new
                            {
                                a.User,
                                a.ProductivityIndex,
                                a.ProductiveTime,
                                a.UnProductiveTime,
                                a.NeutralTime,
                                TotalWorkTime = a.TimeInWork,
                                ActivityTime = a.TotalTime,
                                AwayTime = a.AwayTime,
                                PrivateTime = s.TotalTime
                            })
                        .Select(a => new UserProductivitySummary
                                     {
                                         User = a.User.ToSimpleRest(),
                                         ProductiveTime = a.ProductiveTime,
                                         UnProductiveTime = a.UnProductiveTime,
                                         NeutralTime = a.NeutralTime,
                                         ActivityTime = a.ActivityTime,
                                         AwayTime = a.AwayTime < 0 ? 0 : a.AwayTime,
                                         ProductivityIndex = a.ProductivityIndex,
                                         TotalWorkTime = a.TotalWorkTime,
                                         PrivateTime = a.PrivateTime ?? 0
                                     })
                        .ToList();
                });

            // The list comes from the cache service call, which receives the generator above for
            // building it.
            return result;
        }
    }
}
