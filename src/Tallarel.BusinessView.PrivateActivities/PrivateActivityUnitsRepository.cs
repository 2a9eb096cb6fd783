/*
 * Stores and reads private activity units through the context's Entity Framework set, and no
 * method here saves changes. Compact merges an incoming unit's duration into a matching unit,
 * found either in a shared processing cache or in the store. When there is no match, it caches the
 * incoming unit instead.
 */
using System.Linq;
using Tallarel.BusinessView.DomainModel;
using Tallarel.nVision.Web.DomainCore.Helpers;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.DomainCore.Service;
using Tallarel.nVision.Web.Exceptions;
using System.Collections.Generic;
using Tallarel.BusinessView.PrivateActivities;
using Tallarel.Core.Domain;


namespace Tallarel.BusinessView.PrivateActivities
{
    public class PrivateActivityUnitsRepository : IPrivateActivityUnitsRepository
    {
        private readonly IPrivateActivityContext _privateActivityContext;
        private readonly IProcessingCache _processingCache;
        private readonly ITimeWindowsConfig _timeWindowsConfig;

        public PrivateActivityUnitsRepository(IPrivateActivityContext privateActivityContext, 
                                              IProcessingCache processingCache,
                                              ITimeWindowsConfig timeWindowsConfig)
        {
            _privateActivityContext = privateActivityContext;
            _processingCache = processingCache;
            _timeWindowsConfig = timeWindowsConfig;
        }

        public void Add(PrivateActivityUnit newEntity)
        {
            // Throws the exception built by the lambda when the entity is null, so nothing reaches
            // the set.
            Require.IsTrue(newEntity != null, () => new ArgumentException<PrivateActivityUnit>("Null value not allowed!"));
            _privateActivityContext.PrivateActivityUnits.Add(newEntity);
        }

        public void AddRange(IEnumerable<PrivateActivityUnit> newEntities)
        {
            if (newEntities.Any())
            {
                _privateActivityContext.PrivateActivityUnits.AddRange(newEntities);
            } 
        }

        public void Compact(PrivateActivityUnit compactEntity)
        {
            var activityUnitKey = new ActivityUnitKey(compactEntity);
            // A cache hit skips the database query, and a match found in the store is cached under
            // the same key.
            if (!_processingCache.TryGetValue(activityUnitKey, out PrivateActivityUnit activityUnit))
            {
                // SingleOrDefault yields null when no unit matches, and throws when more than one
                // unit has this user and start.
                activityUnit = GetAll().Where(a => a.UserId == compactEntity.UserId)
                                       .SingleOrDefault(a => a.StartOfUnit == compactEntity.StartOfUnit);
                if (activityUnit != null)
                {
                    _processingCache.Add(activityUnitKey, activityUnit);
                }
             }
            
            if (activityUnit != null)
            {
                // The int cast drops fractional seconds, so a combined 90.7 seconds is stored as
                // 90.
                activityUnit.Duration = (int)ApplicationComponentCompactingHelper
                    .AppendDuration(System.TimeSpan.FromSeconds(activityUnit.Duration), System.TimeSpan.FromSeconds(compactEntity.Duration), _timeWindowsConfig.BVTimeWindows_Default)
                    .TotalSeconds;
                return;
            }
            
            // With no match, the incoming entity itself becomes the cache entry, so later Compact
            // calls with an equal key merge into it. It is not added to the set.
            _processingCache.Add(activityUnitKey, compactEntity);
        }

        public PrivateActivityUnit Get(int pkey)
        {
            // Returns null when no unit has this Id.
            return _privateActivityContext.PrivateActivityUnits.FirstOrDefault(x => x.Id == pkey);
        }

        /// <summary>
        /// Because the set is returned as an IQueryable, callers' filters, such as the one in
        /// Compact, run as part of the database query.
        /// </summary>
        public IQueryable<PrivateActivityUnit> GetAll()
        {
            return _privateActivityContext.PrivateActivityUnits;
        }

        public void RemoveRange(IEnumerable<PrivateActivityUnit> entities)
        {
            if (entities.Any())
            {
                _privateActivityContext.PrivateActivityUnits.RemoveRange(entities);
            }
        }
    }
}
