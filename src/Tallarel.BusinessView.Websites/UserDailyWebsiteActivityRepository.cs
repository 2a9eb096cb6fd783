using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Websites
{
    /// <summary>
    /// Website activity per user and day; Compact adds a day's window to the row of the same user,
    /// application, host and day, found in the processing cache or the store.
    /// </summary>
    public class UserDailyWebsiteActivityRepository : IUserDailyWebsiteActivityRepository
    {
        private readonly IUserDailyWebsiteActivityContext _dailyWebsiteActivityContext;
        private readonly IProcessingCache _processingCache;

        public UserDailyWebsiteActivityRepository(IUserDailyWebsiteActivityContext dailyWebsiteActivityContext,
            IProcessingCache processingCache)
        {
            _dailyWebsiteActivityContext = dailyWebsiteActivityContext;
            _processingCache = processingCache;
        }

        public void AddRange(IEnumerable<UserDailyWebsiteActivity> newEntities)
        {
            if (newEntities.Any())
            {
                _dailyWebsiteActivityContext.UserDailyWebsiteActivity.AddRange(newEntities);
            }
        }

        /// <summary>
        /// The key is looked up in the processing cache first, then in the store. A matching row
        /// gets the duration added and its first and last activity widened. A new entity only goes
        /// into the cache, and this method does not add it to the context.
        /// </summary>
        public void Compact(UserDailyWebsiteActivity compactEntity)
        {
            var cacheKey = new ActivityUnitKey(compactEntity);

            if (!_processingCache.TryGetValue(cacheKey, out UserDailyWebsiteActivity cachedActivity))
            {
                // Matches on user, host, application file name, product name, company and unit
                // start. SingleOrDefault throws if more than one stored row matches.
                cachedActivity = GetAll().Where(a => a.UserId == compactEntity.UserId)
                                         .Where(a => a.Website.Host == compactEntity.Website.Host)
                                         .Where(a => a.Application.OriginalFileName == compactEntity.Application.OriginalFileName)
                                         .Where(a => a.Application.ProductName == compactEntity.Application.ProductName)
                                         .Where(a => a.Application.Company == compactEntity.Application.Company)
                                         .Where(a => a.StartOfUnit == compactEntity.StartOfUnit).SingleOrDefault();

                if (cachedActivity != null)
                {
                    // Caching the stored row lets later entries with the same key merge into it
                    // without another query.
                    _processingCache.Add(cacheKey, cachedActivity);
                }
            }

            if (cachedActivity != null)
            {
                cachedActivity.Duration += compactEntity.Duration;

                if (cachedActivity.LastActivity < compactEntity.LastActivity)
                {
                    cachedActivity.LastActivity = compactEntity.LastActivity;
                }

                if (cachedActivity.FirstActivity > compactEntity.FirstActivity)
                {
                    cachedActivity.FirstActivity = compactEntity.FirstActivity;
                }
            }
            else
            {
                _processingCache.Add(cacheKey, compactEntity);
            }
        }

        public IQueryable<UserDailyWebsiteActivity> Get(IEnumerable<IFilter<UserDailyWebsiteActivity>> filters)
        {
            var activity = _dailyWebsiteActivityContext.UserDailyWebsiteActivity.AsQueryable();

            if (filters != null)
            {
                // Filters are applied in order as chained Where clauses. A null filter list
                // returns every row.
                activity = filters.Aggregate(activity, (current, filter) => current.Where(filter.Filter));
            }

            // Get includes Website, while GetAll does not.
            return activity.Include(a => a.Website);
        }

        public void Delete(int pkey)
        {
            var activity = GetAll().SingleOrDefault(a => a.Id == pkey);

            if (activity != null)
            {
                _dailyWebsiteActivityContext.UserDailyWebsiteActivity.Remove(activity);
            }
        }

        public IQueryable<UserDailyWebsiteActivity> GetAll()
        {
            return _dailyWebsiteActivityContext.UserDailyWebsiteActivity;
        }

        public void RemoveRange(IEnumerable<UserDailyWebsiteActivity> entities)
        {
            if (entities.Any())
            {
                _dailyWebsiteActivityContext.UserDailyWebsiteActivity.RemoveRange(entities);
            }
        }
    }
}
