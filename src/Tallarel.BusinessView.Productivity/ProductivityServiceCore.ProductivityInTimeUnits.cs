/*
 * Builds per-user productivity figures for each time unit in a date range by querying activity
 * directly, with no caching step. Website and application activity are each grouped in the
 * database by user, time unit and item, projected into a shared UnifiedApplication shape and
 * loaded. Each loaded row is then checked against that user's exceptions. The rows are regrouped
 * in memory by user and time unit to split time into productive, neutral and unproductive seconds
 * and to derive away time and a productivity index.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Categories;
using Tallarel.BusinessView.DomainModel.Productivity;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.BusinessView.PrivateActivities;
using Tallarel.Core.Domain;

namespace Tallarel.BusinessView.Productivity
{
    public partial class ProductivityServiceCore : IProductivityServiceCore
    {
        public async Task<List<UserProductivityInTimeUnit>> UsersProductivityInTimeUnitsForDateRangeWithoutCache(
            IList<int> userIds,
            DateTime dayFrom,
            DateTime dayTo
        )
        {
            // Several website rows for the same user, unit and website collapse into one, keeping
            // the earliest first activity, the latest last activity and the summed duration.
            var websites =
                from w in GetUsersDailyWebsiteActivity(userIds, dayFrom, dayTo)
                group w by new {w.UserId, w.StartOfUnit, w.Website} into a
                select new
                {
                    a.Key,
                    FirstActivity = a.Min(x => x.FirstActivity),
                    LastActivity = a.Max(x => x.LastActivity),
                    Sum = a.Sum(x => x.Duration)
                };
            // Websites are flattened into UnifiedApplication with the host as OriginalName; a
            // missing category stays null. The website's productivity level is also copied out
            // alongside, for the classification below.
            var list1 = await websites.Select(w => new {
                Key = new UnifiedApplication() {
                    Id = w.Key.Website.Id,
                    FriendlyName = w.Key.Website.FriendlyName,
                    Productivity = w.Key.Website.Productivity,
                    ApplicationType = UnifiedApplicationType.Website,
                    Category = w.Key.Website.Category == null ? null : new SimpleCategory() { Id = w.Key.Website.Category.Id, Name = w.Key.Website.Category.Name },
                    OriginalName = w.Key.Website.Host
                },
                w.Key.UserId,
                w.Key.StartOfUnit,
                w.FirstActivity,
                w.LastActivity,
                w.Sum,
                w.Key.Website.Productivity
            }).ToListAsync();
            // When DurationWithoutWebsites is set it replaces Duration, clamped at zero: -30
            // becomes 0, 120 stays 120, and null falls back to Duration.
            var apps =
                from uda in GetUsersDailyApplicationActivity(userIds, dayFrom, dayTo)
                select new { Activity = uda, DurationCompensed = uda.DurationWithoutWebsites != null ? uda.DurationWithoutWebsites.Value < 0 ? 0 : uda.DurationWithoutWebsites.Value : uda.Duration };
            // Application rows are grouped the same way as websites, summing the adjusted
            // duration.
            var grouped =
                from a in apps
                group a by new { a.Activity.UserId, a.Activity.StartOfUnit, a.Activity.Application } into a
                select new
                {
                    a.Key,
                    Sum = a.Sum(x => x.DurationCompensed),
                    FirstActivity = a.Min(x => x.Activity.FirstActivity),
                    LastActivity = a.Max(x => x.Activity.LastActivity),
                };
            // Same projection as for websites, but OriginalName comes from the application's
            // original file name.
            var list = await grouped.Select(
                a => 
                new
                {
                    Key = new UnifiedApplication()
                    {
                        Id = a.Key.Application.Id,
                        FriendlyName = a.Key.Application.FriendlyName,
                        Productivity = a.Key.Application.Productivity,
                        ApplicationType = UnifiedApplicationType.Application,
                        Category = a.Key.Application.Category == null ? null : new SimpleCategory() { Id = a.Key.Application.Category.Id, Name = a.Key.Application.Category.Name },
                        OriginalName = a.Key.Application.OriginalFileName
                    },
                    a.Key.UserId,
                    a.Key.StartOfUnit,
                    a.FirstActivity,
                    a.LastActivity,
                    a.Sum,
                    a.Key.Application.Productivity
                }
            ).ToListAsync();
            var pc = ProductivityCalc();
            // Holds website and application rows together, each tagged with whether it is an
            // exception for its user.
            var classified = new List<(UnifiedApplication Key, int UserId, DateTime StartOfUnit, DateTime FirstActivity, DateTime LastActivity, int Sum, ProductivityLevel Productivity, bool IsException)>();
            foreach (var a in list1.Concat(list))
            {
                // Exception lookups run sequentially, one awaited call per row, using the user id
                // and the website or application id.
                var isException = a.Key.ApplicationType == UnifiedApplicationType.Website
                    ? await pc.IsWebException(a.UserId, a.Key.Id)
                    : await pc.IsAppException(a.UserId, a.Key.Id);
                classified.Add((a.Key, a.UserId, a.StartOfUnit, a.FirstActivity, a.LastActivity, a.Sum, a.Productivity, isException));
            }
            // Regroups by user and time unit. Exception rows count as productive whatever their
            // level and are left out of neutral and unproductive.
            var result = classified.Select(productivity => {
                var a = productivity;
                return new {
                    a.Key,
                    a.UserId,
                    a.StartOfUnit,
                    a.FirstActivity,
                    a.LastActivity,
                    a.Sum,
                    productivity.Productivity,
                    productivity.IsException
                };
            }).GroupBy(a => new { a.UserId, a.StartOfUnit })
            .Select(
                a => new {
                    a.Key.StartOfUnit,
                    a.Key.UserId,
                    ProductiveTime = a.Sum(x => x.Productivity == ProductivityLevel.Productive || x.IsException ? x.Sum : 0),
                    NeutralTime = a.Sum(x => x.Productivity == ProductivityLevel.Neutral && !x.IsException ? x.Sum : 0),
                    UnproductiveTime = a.Sum(x => x.Productivity == ProductivityLevel.UnProductive && !x.IsException ? x.Sum : 0),
                    TotalWorkTime = (int)(a.Max(x => x.LastActivity) - a.Min(x => x.FirstActivity)).TotalSeconds,
                    ActivityTime = a.Sum(x => x.Sum),
                }
            )
            .Select(
                a => {
                    // TotalWorkTime spans the earliest first activity to the latest last activity,
                    // so 09:00 to 10:00 gives 3600 seconds even if only 2400 seconds of activity
                    // were summed.
                    var cd = new UserProductivityInTimeUnit() {
                        UserId = a.UserId
                    };
                    cd.StartOfUnit = a.StartOfUnit;
                    cd.ProductiveTime = a.ProductiveTime;
                    cd.NeutralTime = a.NeutralTime;
                    cd.UnproductiveTime = a.UnproductiveTime;
                    cd.TotalWorkTime = a.TotalWorkTime;
                    cd.ActivityTime = a.ActivityTime;
                    // With those numbers away time is 3600 - 2400 = 1200 seconds.
                    cd.AwayTime = a.TotalWorkTime - a.ActivityTime;
                    // Productive share of active time, for example 1800 / 2400 = 0.75. Because
                    // this is double division, a zero ActivityTime yields NaN or infinity rather
                    // than an exception.
                    cd.ProductivityIndex = (double)a.ProductiveTime / a.ActivityTime;
                    return cd;
                }
            ).ToList();

            // Only user and time-unit pairs that have at least one activity row appear in the
            // result.
            return result;
        }
    }
}
