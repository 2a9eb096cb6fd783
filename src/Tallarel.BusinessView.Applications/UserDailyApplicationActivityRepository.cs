/*
 * Stores and queries per-user daily application activity, and folds incoming activity into
 * existing daily records. Compact finds a matching record in the shared processing cache or,
 * failing that, in the store by user, application identity and start, and caches any hit. An
 * unmatched record becomes the cache entry, so later records with the same key merge into it.
 * Merging adds the durations and adjusts the first and last activity times: a positive duration
 * widens the span and a non-positive one trims it. Unlike the unit repository, the filtered Get
 * applies no ordering.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.BusinessView.Applications
{
    public class UserDailyApplicationActivityRepository : IUserDailyApplicationActivityRepository
    {
        private readonly IUserDailyApplicationActivityContext _dailyApplicationActivityContext;
        private readonly IProcessingCache _processingCache;

        public UserDailyApplicationActivityRepository(IUserDailyApplicationActivityContext dailyApplicationActivityContext,
            IProcessingCache processingCache)
        {
            _dailyApplicationActivityContext = dailyApplicationActivityContext;
            _processingCache = processingCache;
        }

        public void Add(UserDailyApplicationActivity newEntity)
        {
            Require.NotEmpty(newEntity,
                () => new nVision.Web.Exceptions.ArgumentException<UserDailyApplicationActivity>("New UserDailyApplicationActivity is empty", ExceptionType.Undefined));

            _dailyApplicationActivityContext.UserDailyApplicationActivity.Add(newEntity);
        }

        public void AddRange(IEnumerable<UserDailyApplicationActivity> newEntities)
        {
            // Empty input skips the context call.
            if (newEntities.Any())
            {
                _dailyApplicationActivityContext.UserDailyApplicationActivity.AddRange(newEntities);
            }
        }

        public void Compact(UserDailyApplicationActivity compactEntity)
        {
            UserDailyApplicationActivity? cachedActivity;
            var cacheKey = new ActivityUnitKey(compactEntity);

            if (!_processingCache.TryGetValue(cacheKey, out cachedActivity))
            {
                // SingleOrDefault throws if more than one stored record matches the key fields.
                cachedActivity = GetAll().Where(a => a.UserId == compactEntity.UserId)
                                         .Where(a => a.Application.OriginalFileName == compactEntity.Application.OriginalFileName)
                                         .Where(a => a.Application.ProductName == compactEntity.Application.ProductName)
                                         .Where(a => a.Application.Company == compactEntity.Application.Company)
                                         .Where(a => a.StartOfUnit == compactEntity.StartOfUnit).SingleOrDefault();

                if (cachedActivity != null)
                {
                    _processingCache.Add(cacheKey, cachedActivity);
                }
            }

            if (cachedActivity != null)
            {
                // Duration is summed first, so a negative incoming duration reduces the total; for
                // example, 300 plus -60 gives 240.
                cachedActivity.Duration = cachedActivity.Duration + compactEntity.Duration;

                // A duration of zero takes the else branches, where any assignment sets the time
                // to the value it already has.
                if (compactEntity.Duration > 0)
                {
                    if (cachedActivity.LastActivity < compactEntity.LastActivity)
                    {
                        cachedActivity.LastActivity = compactEntity.LastActivity;
                    }
                }
                else
                {
                    // For a non-positive duration, if the cached span ends exactly |Duration|
                    // seconds after the incoming FirstActivity, the end is pulled back to that
                    // FirstActivity. For example, Duration -60 with FirstActivity 10:00 and a
                    // cached LastActivity of 10:01 sets LastActivity to 10:00.
                    if (cachedActivity.LastActivity == compactEntity.FirstActivity.Add(TimeSpan.FromSeconds(compactEntity.Duration * -1)))
                    {
                        cachedActivity.LastActivity = compactEntity.FirstActivity;
                    }
                }

                if (compactEntity.Duration > 0)
                {
                    if (cachedActivity.FirstActivity > compactEntity.FirstActivity)
                    {
                        cachedActivity.FirstActivity = compactEntity.FirstActivity;
                    }
                }
                else
                {
                    // Likewise, a span that starts exactly at the incoming FirstActivity is moved
                    // forward by |Duration| seconds, so in the same example FirstActivity becomes
                    // 10:01.
                    if (cachedActivity.FirstActivity == compactEntity.FirstActivity)
                    {
                        cachedActivity.FirstActivity = compactEntity.FirstActivity.Add(TimeSpan.FromSeconds(compactEntity.Duration * -1));
                    }
                }

                // A null DurationWithoutWebsites stays null; otherwise it changes by the same
                // amount as Duration.
                if (cachedActivity.DurationWithoutWebsites != null)
                {
                    cachedActivity.DurationWithoutWebsites = cachedActivity.DurationWithoutWebsites + compactEntity.Duration;
                }
            }
            else
            {
                // Unmatched activity only becomes the cached entry; Compact adds it to no set.
                _processingCache.Add(cacheKey, compactEntity);
            }
        }

        public void Delete(int pkey)
        {
            // Get throws for an unknown id, so Remove never receives null.
            var userDailyApplicationActivity = Get(pkey);

            _dailyApplicationActivityContext.UserDailyApplicationActivity.Remove(userDailyApplicationActivity);
        }

        public UserDailyApplicationActivity Get(int pkey)
        {
            var userDailyApplicationActivity = GetAll().SingleOrDefault(ua => ua.Id == pkey);

            Require.NotEmpty(userDailyApplicationActivity, () => new NotFoundException<UserDailyApplicationActivity>(ExceptionType.Undefined));

            return userDailyApplicationActivity;
        }

        /// <summary>
        /// Filters combine as successive Where clauses that must all hold. Null or empty filters
        /// return all records, with Application loaded and in no set order.
        /// </summary>
        public IQueryable<UserDailyApplicationActivity> Get(IEnumerable<IFilter<UserDailyApplicationActivity>>? filters)
        {
            var activity = _dailyApplicationActivityContext.UserDailyApplicationActivity.AsQueryable();

            if (filters != null)
            {
                activity = filters.Aggregate(activity,
                                             (current, filter) => current.Where(filter.Filter));
            }

            return activity.Include(activity => activity.Application);
        }

        public IQueryable<UserDailyApplicationActivity> GetAll()
        {
            return _dailyApplicationActivityContext.UserDailyApplicationActivity;
        }

        public void RemoveRange(IEnumerable<UserDailyApplicationActivity> entities)
        {
            if (entities.Any())
            {
                _dailyApplicationActivityContext.UserDailyApplicationActivity.RemoveRange(entities);
            }
        }
    }
}
