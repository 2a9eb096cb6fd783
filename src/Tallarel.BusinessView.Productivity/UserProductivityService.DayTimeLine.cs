/*
 * Builds a per-time-unit productivity timeline for one user over the 24 hours starting at a given
 * instant. Website and application activity units in that window are rated by their site's or
 * application's productivity level, but an activity exception attached to one of the user's groups
 * makes the rating Productive. Application time has the time of website units recorded under the
 * same application, unit and user subtracted, so that time is counted only once. Both sources are
 * then summed per unit into productive, neutral and unproductive seconds, and private activity
 * units are merged into the same units as private time only. The whole query is composed from
 * repository queries and runs once, at the final ToList.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.ActivityExceptions;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Productivity;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.DomainCore.Service;

namespace Tallarel.BusinessView.Productivity
{
    public partial class UserProductivityService : IUserProductivityService
    {
        /// <summary>
        /// Returns one row per StartOfUnit that has website, application or private activity in the
        /// window; a unit with no recorded activity of any kind produces no row at all.
        /// </summary>
        public IEnumerable<UserProductivityInTimeUnit> GetUserProductivityDayTimeLine(int userId, DateTimeOffset from)
        {
            // The window is [dayFrom, dayTo) in UTC, so the offset of from shifts it: from = 00:00
            // +02:00 gives dayFrom = 22:00 UTC on the previous date. Units are placed by
            // StartOfUnit alone, so a unit starting just before dayTo counts in full.
            var dayFrom = from.UtcDateTime;
            var dayTo = dayFrom.AddDays(1);

            // Keeps the exceptions whose GroupId matches the UserGroupId of any group in the
            // user's AllGroups. If the user has no groups or no user has this id, the set is empty
            // and every rating comes from the site or application itself. The set is only tested
            // with Any, so an exception reached through two groups changes nothing.
            var activityExceptions = _activityExceptionsRepository.GetAll()
                                                                  .Join(
                                                                      _localUserRepository.GetAll().Where(u=>u.Id == userId).SelectMany(a => a.AllGroups),
                                                                      exception => exception.GroupId,
                                                                      group => group.UserGroupId,
                                                                      (exception, group) => exception
                                                                  ).Include(exc => exc.Group);

            var userApplicationActivityUnits = _userApplicationActivityUnitRepository.GetAll();
            // Left unfiltered because the application branch also looks up website units by
            // Application_Id, StartOfUnit and UserId, besides the day filter applied in the
            // website branch.
            var userWebsiteActivityUnits = _userWebsiteActivityUnitRepository.GetAll();
            // Private units use the same user and window filter; they add only PrivateTime and
            // never affect the productivity columns.
            var privateActivityUnits = _privateActivityUnitsRepository.GetAll()
                                                                      .Where(w => w.UserId == userId && w.StartOfUnit >= dayFrom && w.StartOfUnit < dayTo);

            // Each website unit keeps its duration. Its level is the website's own productivity
            // unless an exception for that same website is in the user's set, in which case it is
            // Productive whatever the website's level.
            var productivityFromWebsitesWithoutApps = userWebsiteActivityUnits
                                                                                        .Where(w => w.UserId == userId && w.StartOfUnit >= dayFrom && w.StartOfUnit < dayTo)
                                                                                        .Select(a => new
                                                                                        {
                                                                                            StartOfUnit = a.StartOfUnit,
                                                                                            Productivity = a.Website.Productivity,
                                                                                            Time = a.Duration,
                                                                                            IsException = activityExceptions.OfType<WebsiteActivityException>().Any(exc => exc.Website == a.Website)
                                                                                        })
                                                                                        .Select(a => new
                                                                                        {
                                                                                            StartOfUnit = a.StartOfUnit,
                                                                                            Productivity = !a.IsException ? a.Productivity : ProductivityLevel.Productive,
                                                                                            Time = a.Time
                                                                                        });

            // Application time excludes website time recorded under the same application, unit and
            // user. Example: an application unit of 300 s at 10:00 with website units of 120 s and
            // 60 s under that application at 10:00 yields 120 s. When no website unit matches, the
            // Any check picks the full duration. Exceptions override the level exactly as for
            // websites.
            var productivityFromApplicationsWithoutWebsites = userApplicationActivityUnits
                                                                                                    .Where(a => a.UserId == userId && a.StartOfUnit >= dayFrom && a.StartOfUnit < dayTo)
                                                                                                    .Select(a => new
                                                                                                    {
                                                                                                        StartOfUnit = a.StartOfUnit,
                                                                                                        Productivity = a.Application.Productivity,
                                                                                                        Time = userWebsiteActivityUnits.Any(w => w.Application_Id == a.Application_Id && w.StartOfUnit == a.StartOfUnit && w.UserId == a.UserId)
                                                                                                            ? a.Duration - userWebsiteActivityUnits
                                                                                                            .Where(w => w.Application_Id == a.Application_Id && w.StartOfUnit == a.StartOfUnit && w.UserId == a.UserId)
                                                                                                            .Sum(w => w.Duration)
                                                                                                            : a.Duration,
                                                                                                        IsException = activityExceptions.OfType<ApplicationActivityException>().Any(exc => exc.Application == a.Application)
                                                                                                    })
                                                                                                    .Select(a => new
                                                                                                    {
                                                                                                        StartOfUnit = a.StartOfUnit,
                                                                                                        Productivity = !a.IsException ? a.Productivity : ProductivityLevel.Productive,
                                                                                                        Time = a.Time
                                                                                                    });

            // Merges both sources and sums time per unit and level, so each unit has at most one
            // row per level. Example: at 10:00 website Productive 120 s, application Productive 50
            // s and application Neutral 30 s give (10:00, Productive, 170) and (10:00, Neutral,
            // 30).
            var productivityWithoutPrivacy =
                productivityFromWebsitesWithoutApps
                    .Concat(productivityFromApplicationsWithoutWebsites)
                    .GroupBy(a => new { a.StartOfUnit, a.Productivity })
                    .Select(a => new { a.Key.StartOfUnit, a.Key.Productivity, Sum = a.Sum(x => x.Time) });

                    // Splits each unit's rows into the three level columns; TotalWorkTime and
                    // ActivityTime both hold the sum of all levels. AwayTime is the default window
                    // length in seconds minus that sum, so a 300 s window with 200 s of activity
                    // gives 100. ProductivityIndex is productive over activity time, e.g. 170 /
                    // 200 = 0.85. Private rows with zeroed columns are then unioned in and
                    // everything is regrouped by StartOfUnit and summed. Activity rows are already
                    // one per unit, so the summed index equals that row's index, and a
                    // private-only unit ends with index 0 and AwayTime 0.
                    return
                        productivityWithoutPrivacy
                           .OrderBy(x => x.StartOfUnit)
                           .GroupBy(x => x.StartOfUnit)
                           .Select(x => new
                           {
                               StartOfUnit = x.Key,
                               ProductiveTime = x.Sum(a => a.Productivity == ProductivityLevel.Productive ? a.Sum : 0),
                               NeutralTime = x.Sum(a => a.Productivity == ProductivityLevel.Neutral ? a.Sum : 0),
                               UnproductiveTime = x.Sum(a => a.Productivity == ProductivityLevel.UnProductive ? a.Sum : 0),
                               TotalWorkTime = x.Sum(a => a.Sum),
                               ActivityTime = x.Sum(a => a.Sum),
                               AwayTime = (int)_timeWindowsConfig.BVTimeWindows_Default.TotalSeconds - x.Sum(a => a.Sum)
                           })
                           .Select(x => new UserProductivityInTimeUnit
                           {
                               StartOfUnit = x.StartOfUnit,
                               ProductiveTime = x.ProductiveTime,
                               NeutralTime = x.NeutralTime,
                               UnproductiveTime = x.UnproductiveTime,
                               TotalWorkTime = x.TotalWorkTime,
                               ActivityTime = x.ActivityTime,
                               AwayTime = x.AwayTime,
                               ProductivityIndex = x.ProductiveTime / (double)x.ActivityTime,
                               PrivateTime = 0
                           }).Union(
                               privateActivityUnits
                                       .Select(x => new UserProductivityInTimeUnit
                                       {
                                           StartOfUnit = x.StartOfUnit,
                                           ProductiveTime = 0,
                                           NeutralTime = 0,
                                           UnproductiveTime = 0,
                                           TotalWorkTime = 0,
                                           ActivityTime = 0,
                                           AwayTime = 0,
                                           ProductivityIndex = 0,
                                           PrivateTime = x.Duration
                                       })
                           ).GroupBy(x => x.StartOfUnit)
                            .Select(x => new UserProductivityInTimeUnit
                            {
                                StartOfUnit = x.Key,
                                ProductiveTime = x.Sum(a => a.ProductiveTime),
                                NeutralTime = x.Sum(a => a.NeutralTime),
                                UnproductiveTime = x.Sum(a => a.UnproductiveTime),
                                TotalWorkTime = x.Sum(a => a.TotalWorkTime),
                                ActivityTime = x.Sum(a => a.ActivityTime),
                                AwayTime = x.Sum(a => a.AwayTime),
                                ProductivityIndex = x.Sum(a => a.ProductivityIndex),
                                PrivateTime = x.Sum(a => a.PrivateTime)
                            })
                           .ToList();
        }
    }
}
