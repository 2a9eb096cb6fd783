/*
 * Compacts one batch of raw application activity and writes the results. Raw activities are
 * grouped per application, and the raw website activity found among them is stored separately.
 * Each group goes through the compacting strategy. The later steps then read their entities back
 * from the processing cache. First, stored entities whose duration reached zero are deleted. Next,
 * daily durations are recalculated and entities that are not yet stored are inserted. Finally, the
 * time cache is cleared for each user in the batch. These steps run in a fixed order and share the
 * cache's entity sets.
 */
using Tallarel.BusinessView.ActivityCompactingHost.DictionaryBuilding;
using Tallarel.BusinessView.ActivityCompactingHost.Helpers;
using Tallarel.BusinessView.Applications;
using Tallarel.BusinessView.Domain.Extensions;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.PrivateActivities;
using Tallarel.nVision.Web.DomainCore.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Tallarel.BusinessView.Domain.Interface.RawActivity;
using Tallarel.Core.Domain.Interface.Utils;

namespace Tallarel.BusinessView.ActivityCompactingHost.Compacting
{
    public class ApplicationActivityBatchCompactingService : IApplicationActivityBatchCompactingService
    {
        private readonly IApplicationCompactingStrategy _applicationCompactingStrategy;
        private readonly IApplicationDictionaryBuilder _applicationDictionaryBuilder;
        private readonly IApplicationWebsiteDurationHelper _applicationWebsiteDurationHelper;
        private readonly ILogger _logger;
        private readonly IPrivateActivityUnitsRepository _privateActivityUnitsRepository;
        private readonly IRawWebsiteActivityRepository _rawWebsiteActivityRepository;
        private readonly ITimeCacheService _timeCacheService;
        /// <summary>
        /// Holds the entity sets that the clean-up, duration and insert steps read after
        /// compacting.
        /// </summary>
        private readonly IProcessingCache _processingCache;
        private readonly IUserApplicationActivityUnitRepository _userApplicationActivityUnitRepository;
        private readonly IUserDailyApplicationActivityRepository _userDailyApplicationActivityRepository;

        public ApplicationActivityBatchCompactingService(IApplicationDictionaryBuilder applicationDictionaryBuilder,
            IApplicationCompactingStrategy applicationCompactingStrategy,
            IUserApplicationActivityUnitRepository userApplicationActivityUnitRepository,
            IUserDailyApplicationActivityRepository userDailyApplicationActivityRepository,
            IApplicationWebsiteDurationHelper applicationWebsiteDurationHelper, IProcessingCache processingCache,
            IPrivateActivityUnitsRepository privateActivityUnitsRepository,
            IRawWebsiteActivityRepository rawWebsiteActivityRepository, ILoggerFactory loggerFactory,
            ITimeCacheService timeCacheService)
        {
            _applicationDictionaryBuilder = applicationDictionaryBuilder;
            _applicationCompactingStrategy = applicationCompactingStrategy;
            _userApplicationActivityUnitRepository = userApplicationActivityUnitRepository;
            _userDailyApplicationActivityRepository = userDailyApplicationActivityRepository;
            _applicationWebsiteDurationHelper = applicationWebsiteDurationHelper;
            _processingCache = processingCache;
            _privateActivityUnitsRepository = privateActivityUnitsRepository;
            _rawWebsiteActivityRepository = rawWebsiteActivityRepository;
            _timeCacheService = timeCacheService;
            _logger = loggerFactory.Get("ActivityCompactingHost");
        }

        public void ProcessBatch(IList<RawApplicationActivity> rawApplicationActivities)
        {
            var sw1 = Stopwatch.StartNew();

            var (result, rawWebsiteActivities) = _applicationDictionaryBuilder.GetApplications(rawApplicationActivities);

            // The property pattern handles both null and empty lists, so the repository is called
            // only when there is something to store.
            if (rawWebsiteActivities is {Count: > 0})
            {
                _rawWebsiteActivityRepository.AddRange(rawWebsiteActivities);
            }

            foreach (var applicationActivities in result)
            {
                // A compacting failure is logged twice and rethrown. The removal, duration update,
                // inserts and cache clearing below then do not run for this batch, while raw
                // website activity already passed to its repository stays there.
                try
                {
                    _applicationCompactingStrategy.Process(applicationActivities.Application, applicationActivities.Activities);
                }
                catch (Exception ex)
                {
                    _logger.Error("Compacting raw websites activity for website " + applicationActivities.Application.OriginalFileName +
                                      " hasn't been ended valid - Error: " + ex.Message);
                    _logger.Error(ex, "Compacting raw websites activity for website " + applicationActivities.Application.OriginalFileName);
                    throw;
                }
            }

            // Stored daily activities with zero duration are evicted from the cache first, so the
            // duration update below no longer iterates them.
            RemoveEmptyActivityUnits();

            foreach (var applicationActivityUnit in _processingCache.GetEntities<UserDailyApplicationActivity>())
                _applicationWebsiteDurationHelper.UpdateApplicationDuration(applicationActivityUnit);

            // Inserting after the update means the Duration filter for new entities sees values
            // from after UpdateApplicationDuration ran.
            AddNewActivityUnits();

            // Each user's cache is cleared once, even when the batch holds many of their
            // activities.
            foreach (var userId in rawApplicationActivities.Select(u => u.UserId).Distinct())
            {
                _timeCacheService.ClearUserCache(userId);
            }
        }

        /// <summary>
        /// Id 0 marks an entity with no stored row. Those with a nonzero duration are inserted,
        /// while new ones with zero duration are never written. Each repository is called only when
        /// it has something to add.
        /// </summary>
        private void AddNewActivityUnits()
        {
            var newDailyApplicationActivities = _processingCache.GetEntities<UserDailyApplicationActivity>().
                                                Where(x => x.Id == 0 && x.Duration != 0).ToList();
            if (newDailyApplicationActivities.Any())
            {
                _userDailyApplicationActivityRepository.AddRange(newDailyApplicationActivities);
            }

            var newApplicationActivityUnits =
                _processingCache.GetEntities<UserApplicationActivityUnit>().Where(x => x.Id == 0 &&
                    x.Duration != 0).ToList();
            if (newApplicationActivityUnits.Any())
            {
                _userApplicationActivityUnitRepository.AddRange(newApplicationActivityUnits);
            }

            var newPrivateActivityUnits = _processingCache.GetEntities<PrivateActivityUnit>().
                        Where(x => x.Id == 0 && x.Duration != 0).ToList();
            if (newPrivateActivityUnits.Any())
            {
                _privateActivityUnitsRepository.AddRange(newPrivateActivityUnits);
            }
        }

        /// <summary>
        /// Deletes stored entities (Id not 0) whose time has gone to zero. Application units and
        /// daily activities must have a Duration of exactly 0 and are also evicted from the
        /// processing cache by ActivityUnitKey. Private units are removed when their Duration is
        /// zero or negative, and they stay in the cache.
        /// </summary>
        private void RemoveEmptyActivityUnits()
        {
            var oldApplicationActivityUnits = _processingCache.GetEntities<UserApplicationActivityUnit>();
            var oldDailyApplicationActivities = _processingCache.GetEntities<UserDailyApplicationActivity>();
            var oldPrivateActivityUnits = _processingCache.GetEntities<PrivateActivityUnit>();

            // For example, a unit with Id 12 and Duration 0 is deleted, while one with Id 0 and
            // Duration 0 is neither deleted here nor inserted later.
            var activityUnitsToRemove = oldApplicationActivityUnits.Where(x => x.Duration == 0 && x.Id != 0).ToList();
            var dailyActivitiesToRemove = oldDailyApplicationActivities.Where(a => a.Duration == 0 && a.Id != 0).ToList();
            var privateActivityUnitsToRemove = oldPrivateActivityUnits.
                Where(x => x.Id != 0 && !(x.Duration > 0)).
                                               ToList();
            
            if (activityUnitsToRemove.Any())
            {
                var keysToRemove = activityUnitsToRemove.Select(x => new ActivityUnitKey(x)).ToList();

                _userApplicationActivityUnitRepository.RemoveRange(activityUnitsToRemove);
                _processingCache.RemoveEntities<UserApplicationActivityUnit>(keysToRemove);
            }

            if (dailyActivitiesToRemove.Any())
            {
                var keysToRemove = dailyActivitiesToRemove.Select(x => new ActivityUnitKey(x)).ToList();
                _userDailyApplicationActivityRepository.RemoveRange(dailyActivitiesToRemove);
                dailyActivitiesToRemove.AddRange(oldDailyApplicationActivities.Where(x => x.Id == 0 && x.Duration == 0));

                _processingCache.RemoveEntities<UserDailyApplicationActivity>(keysToRemove);
            }

            if (privateActivityUnitsToRemove.Any())
            {
                _privateActivityUnitsRepository.RemoveRange(privateActivityUnitsToRemove);
            }
        }
    }
}
