using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.nVision.Web.DomainCore.Helpers;
using Tallarel.nVision.Web.DomainCore.Service;

namespace Tallarel.BusinessView.Websites
{
    /// <summary>
    /// Website activity per user and time window; Compact merges a window into the row of the same
    /// user, application, host and window, found in the processing cache or the store.
    /// </summary>
    public class UserWebsiteActivityUnitRepository : IUserWebsiteActivityUnitRepository
    {
        private readonly IUserWebsiteActivityUnitContext _websiteActivityUnitContext;
        private readonly IProcessingCache _processingCache;
        private readonly ITimeWindowsConfig _timeWindowsConfig;

        public UserWebsiteActivityUnitRepository(IUserWebsiteActivityUnitContext websiteActivityUnitContext,
            ITimeWindowsConfig timeWindowsConfig,
            IProcessingCache processingCache)
        {
            _websiteActivityUnitContext = websiteActivityUnitContext;
            _timeWindowsConfig = timeWindowsConfig;
            _processingCache = processingCache;
        }

        public void AddRange(IEnumerable<UserWebsiteActivityUnit> newEntities)
        {
            if (newEntities.Any())
            {
                _websiteActivityUnitContext.UserWebsiteActivityUnits.AddRange(newEntities);
            }
        }

        /// <summary>
        /// The cache is checked before the store, so windows of the same key arriving in one run
        /// merge into one object without another query. A row found in the store is cached for the
        /// same reason.
        /// </summary>
        public void Compact(UserWebsiteActivityUnit compactEntity)
        {
            var cacheKey = new ActivityUnitKey(compactEntity);

            if (!_processingCache.TryGetValue(cacheKey, out UserWebsiteActivityUnit cachedActivityUnit))
            {
                // SingleOrDefault throws when more than one stored row matches, so there must be
                // at most one row per user, host, application and window start.
                cachedActivityUnit = GetAll().Where(a => a.UserId == compactEntity.UserId)
                                             .Where(a => a.Website.Host == compactEntity.Website.Host)
                                             .Where(a => a.Application.OriginalFileName == compactEntity.Application.OriginalFileName)
                                             .Where(a => a.Application.ProductName == compactEntity.Application.ProductName)
                                             .Where(a => a.Application.Company == compactEntity.Application.Company)
                                             .Where(a => a.StartOfUnit == compactEntity.StartOfUnit).SingleOrDefault();

                if (cachedActivityUnit != null)
                {
                    _processingCache.Add(cacheKey, cachedActivityUnit);
                }
            }

            if (cachedActivityUnit != null)
            {
                // Durations are whole seconds. The sum goes through AppendDuration with the
                // default time window, and the int cast drops any fraction of a second.
                cachedActivityUnit.Duration =
                    (int)ApplicationComponentCompactingHelper.AppendDuration(TimeSpan.FromSeconds(cachedActivityUnit.Duration), TimeSpan.FromSeconds(compactEntity.Duration),
                        _timeWindowsConfig.BVTimeWindows_Default).TotalSeconds;

                cachedActivityUnit.Titles = ApplicationComponentCompactingHelper.CompactTitles(cachedActivityUnit.Titles, compactEntity.Titles);
            }
            else
            {
                // With no match, the incoming entity itself is cached and later windows merge into
                // it. Nothing here adds it to the context, so storing it is up to the caller.
                _processingCache.Add(cacheKey, compactEntity);
            }
        }

        public void Delete(int pkey)
        {
            // An unknown key is ignored.
            var activity = GetAll().SingleOrDefault(a => a.Id == pkey);

            if (activity != null)
            {
                _websiteActivityUnitContext.UserWebsiteActivityUnits.Remove(activity);
            }
        }

        public IQueryable<UserWebsiteActivityUnit> GetAll()
        {
            // This returns the set itself, so callers' filters run in the store.
            return _websiteActivityUnitContext.UserWebsiteActivityUnits;
        }

        public void RemoveRange(IEnumerable<UserWebsiteActivityUnit> entities)
        {
            if (entities.Any())
            {
                _websiteActivityUnitContext.UserWebsiteActivityUnits.RemoveRange(entities);
            }
        }
    }
}
