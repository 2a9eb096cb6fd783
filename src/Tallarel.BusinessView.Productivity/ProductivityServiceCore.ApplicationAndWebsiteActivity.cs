/*
 * Builds per-user activity rows for applications and for websites from the daily activity queries.
 * Each method groups one user's daily records by application or website and sums their durations
 * in a single database query. It then marks each resulting row as an exception through the shared
 * query helper, one awaited check per row. The returned rows are the same objects that were
 * marked.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Filters;
using Tallarel.BusinessView.Productivity.Helper;
using Tallarel.Core.Domain;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace Tallarel.BusinessView.Productivity
{
    public partial class ProductivityServiceCore : IProductivityServiceCore
    {
        #region IProductivityServiceCore implementation
        /// <summary>
        /// Gets filtered data from the database
        /// </summary>
        /// <param name="userIds">Filters summary data - only contains given users</param>
        /// <param name="from">Filters summary data - only contains from date</param>
        /// <param name="to">Filters summary data - only contains to date</param>
        /// <returns>Collection of UnifiedApplicationActivity, objects that hold data for single table row</returns>
        public async Task<List<UnifiedApplicationActivity>> GetApplicationsActivity(IList<int> userIds, DateTime from, DateTime to)
        {
            // Grouping and summing run in the database, giving one row per user and application.
            // Each day contributes its DurationWithoutWebsites when present, clamped so that a
            // negative value counts as 0; otherwise it contributes the full Duration. For example,
            // days of 300, -20 and (null, Duration 90) sum to 300 + 0 + 90 = 390. IsException
            // starts as false and is set after the query.
            var queryResult =
                    await
                        this.GetUsersDailyApplicationActivity(userIds, from, to)
                            .GroupBy(a => new { a.UserId, a.Application })
                            .Select(a => new { a.Key, Duration = a.Sum(x => x.DurationWithoutWebsites != null ? x.DurationWithoutWebsites.Value < 0 ? 0 : x.DurationWithoutWebsites.Value : x.Duration) })
                            .Select(a => new UnifiedApplicationActivity()
                            {
                                Application = new UnifiedApplication()
                                {
                                    Id = a.Key.Application.Id,
                                    FriendlyName = a.Key.Application.FriendlyName,
                                    Productivity = a.Key.Application.Productivity,
                                    ApplicationType = UnifiedApplicationType.Application,
                                    Category =
                                            a.Key.Application.Category == null
                                                ? null
                                                : new SimpleCategory() { Id = a.Key.Application.Category.Id, Name = a.Key.Application.Category.Name },
                                    FirstDetectionDate = a.Key.Application.FirstActivityDetectionDate.Value,
                                    OriginalName = a.Key.Application.OriginalFileName,
                                    HasIcon = a.Key.Application.IconHash != null
                                },
                                Duration = a.Duration,
                                IsException = false,
                                UserId = a.Key.UserId
                            }).ToListAsync();
            // One helper instance serves every exception check for this result set.
            ProductivityQueryHelper helper = this.ProductivityCalc();
            // The ordering only affects the order of the checks. The items are the list's own
            // objects, so setting the flag updates queryResult, which keeps its query order.
            foreach (var item in queryResult.OrderBy(aa => aa.UserId))
            {
                // The checks are awaited one after another, so the total cost grows with the
                // number of user and application rows.
                item.IsException = await helper.IsAppException(item.UserId, item.Application.Id);
            }

            // An empty query result returns an empty list without any exception checks.
            return queryResult;
        }

        /// <summary>
        /// The website counterpart of GetApplicationsActivity: one row per user and website with its
        /// summed duration, flagged when one of the user's groups has an exception for the website.
        /// </summary>
        public async Task<List<UnifiedApplicationActivity>> GetWebsiteActivityWithoutCache(IList<int> userIds, DateTime from, DateTime to)
        {
            // This query is the same as the application query, except that each website's daily
            // Duration is summed as stored with no clamping. OriginalName takes the website's
            // Host, and the row type is Website.
            var queryResult =
                    await
                        this.GetUsersDailyWebsiteActivity(userIds, from, to)
                            .GroupBy(a => new { a.UserId, a.Website })
                            .Select(a => new { a.Key, Duration = a.Sum(x => x.Duration) })
                            .Select(a => new UnifiedApplicationActivity()
                            {
                                Application = new UnifiedApplication()
                                {
                                    Id = a.Key.Website.Id,
                                    FriendlyName = a.Key.Website.FriendlyName,
                                    Productivity = a.Key.Website.Productivity,
                                    ApplicationType = UnifiedApplicationType.Website,
                                    Category =
                                            a.Key.Website.Category == null
                                                ? null
                                                : new SimpleCategory() { Id = a.Key.Website.Category.Id, Name = a.Key.Website.Category.Name },
                                    FirstDetectionDate = a.Key.Website.FirstActivityDetectionDate,
                                    OriginalName = a.Key.Website.Host,
                                    HasIcon = a.Key.Website.IconHash != null
                                },
                                Duration = a.Duration,
                                IsException = false,
                                UserId = a.Key.UserId
                            }).ToListAsync();
            // A fresh helper is created for this call, in the same way as in
            // GetApplicationsActivity.
            ProductivityQueryHelper helper = this.ProductivityCalc();
            // The loop sets flags on the list's own items, so the returned list keeps its query
            // order.
            foreach (var item in queryResult.OrderBy(aa => aa.UserId))
            {
                // The website Id, stored in Application.Id, is the value checked against the
                // user's website exceptions.
                item.IsException = await helper.IsWebException(item.UserId, item.Application.Id);
            }

            // Each returned row carries its exception flag, which the loop above has already set.
            return queryResult;
        }
        #endregion
    }
}
