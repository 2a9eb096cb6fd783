/*
 * Processes a batch of raw website activities in a fixed order. The dictionary builder first
 * groups the batch by website and application and separates out suspended items, which are stored.
 * Each grouped activity then goes through the compacting strategy, and daily application durations
 * are updated from the daily website activities in the processing cache. Next, units with zero
 * duration that are already stored are removed, new units with a non-zero duration are added, and
 * the time cache of every user in the batch is cleared. The processing cache links these steps:
 * the later steps read UserDailyWebsiteActivity, UserWebsiteActivityUnit and PrivateActivityUnit
 * entities from it and choose which to add or remove by Id and Duration.
 */
namespace Tallarel.BusinessView.ActivityCompactingHost.Compacting
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Tallarel.BusinessView.ActivityCompactingHost.DictionaryBuilding;
    using Tallarel.BusinessView.ActivityCompactingHost.Helpers;
    using Tallarel.BusinessView.Applications;
    using Tallarel.BusinessView.Domain.Extensions;
    using Tallarel.BusinessView.Domain.Interface.RawActivity;
    using Tallarel.BusinessView.DomainModel;
    using Tallarel.BusinessView.DomainModel.Applications;
    using Tallarel.BusinessView.DomainModel.Websites;
    using Tallarel.BusinessView.PrivateActivities;
    using Tallarel.BusinessView.Websites;
    using Tallarel.Core.Domain.Interface.Utils;
    using Tallarel.nVision.Web.DomainCore.Logging;

    public class WebsiteActivityBatchCompactingService : IWebsiteActivityBatchCompactingService
    {
        private readonly ILogger _logger;

        private readonly IPrivateActivityUnitsRepository _privateActivityUnitsRepository;

        private readonly IRawWebsiteActivitySuspendedRepository _rawWebsiteActivitySuspendedRepository;

        private readonly ITimeCacheService _timeCacheService;

        private readonly IProcessingCache _processingCache;

        private readonly IUserDailyApplicationActivityRepository _userDailyApplicationActivityRepository;

        private readonly IUserDailyWebsiteActivityRepository _userDailyWebsiteActivityRepository;

        private readonly IUserWebsiteActivityUnitRepository _userWebsiteActivityUnitRepository;

        private readonly IWebsiteCompactingStrategy _websiteCompactingStrategy;

        private readonly IWebsiteDictionaryBuilder _websiteDictionaryBuilder;

        private readonly IApplicationWebsiteDurationHelper _websiteWebsiteDurationHelper;

        public WebsiteActivityBatchCompactingService(
            IWebsiteDictionaryBuilder websiteDictionaryBuilder,
            IWebsiteCompactingStrategy websiteCompactingStrategy,
            IUserWebsiteActivityUnitRepository userWebsiteActivityUnitRepository,
            IUserDailyWebsiteActivityRepository userDailyWebsiteActivityRepository,
            IUserDailyApplicationActivityRepository userDailyApplicationActivityRepository,
            IApplicationWebsiteDurationHelper websiteWebsiteDurationHelper,
            IProcessingCache processingCache,
            IPrivateActivityUnitsRepository privateActivityUnitsRepository,
            IRawWebsiteActivitySuspendedRepository rawWebsiteActivitySuspendedRepository,
            ILoggerFactory loggerFactory,
            ITimeCacheService timeCacheService)
        {
            this._websiteDictionaryBuilder = websiteDictionaryBuilder;
            this._websiteCompactingStrategy = websiteCompactingStrategy;
            this._userWebsiteActivityUnitRepository = userWebsiteActivityUnitRepository;
            this._userDailyWebsiteActivityRepository = userDailyWebsiteActivityRepository;
            this._userDailyApplicationActivityRepository = userDailyApplicationActivityRepository;
            this._websiteWebsiteDurationHelper = websiteWebsiteDurationHelper;
            this._processingCache = processingCache;
            this._logger = loggerFactory.Get("ActivityCompactingHost");
            this._privateActivityUnitsRepository = privateActivityUnitsRepository;
            this._rawWebsiteActivitySuspendedRepository = rawWebsiteActivitySuspendedRepository;
            this._timeCacheService = timeCacheService;
        }

        public void ProcessBatch(IList<RawWebsiteActivity> rawWebsiteActivities)
        {
            // Website Activities
            var (websiteAggregationResults, suspendedItems) =
                this._websiteDictionaryBuilder.GetWebsites(rawWebsiteActivities);

            // The builder may return null or an empty list of suspended items, and either one
            // skips the repository call.
            if (suspendedItems != null && suspendedItems.Any())
            {
                this._rawWebsiteActivitySuspendedRepository.AddRange(suspendedItems);
            }

            // Walks website, then the application it was grouped under, then each raw activity, so
            // every strategy call receives the website and application of its own group.
            foreach (var websiteAggregationResult in websiteAggregationResults)
            {
                foreach (var applicationActivitiesResult in websiteAggregationResult.Activities)
                {
                    foreach (var websiteActivity in applicationActivitiesResult.Activities)

                        // Compact UserWebsiteActivityUnit & UserDailyWebsiteActivity
                    {
                        // The exception is logged twice, first as a message and then with the
                        // exception object, and then rethrown. Rethrowing stops the whole batch
                        // before the application-duration, removal, insertion and cache-clearing
                        // steps run.
                        try
                        {
                            this._websiteCompactingStrategy.ProcessSingle(
                                websiteAggregationResult.Website,
                                applicationActivitiesResult.Application,
                                websiteActivity);
                        }
                        catch (Exception ex)
                        {
                            this._logger.Error(
                                $"Compacting raw websites activity for website {websiteAggregationResult.Website.Host} hasn't been ended valid - Error: {ex.Message}");
                            this._logger.Error(
                                ex,
                                $"Compacting raw websites activity for website {websiteAggregationResult.Website.Host}");

                            throw;
                        }
                    }
                }
            }

            // Application Activities
            var userDailyWebsiteActivitiesGroup =
                this._processingCache.GetEntities<UserDailyWebsiteActivity>().GroupBy(
                    x => new
                        {
                            x.UserId,
                            x.StartOfUnit,
                            x.Application.OriginalFileName,
                            x.Application.ProductName,
                            x.Application.Company
                        });

            // Groups are keyed by user, StartOfUnit and the application's OriginalFileName,
            // ProductName and Company. For example, two daily rows for the same user, day and
            // browser but different websites land in one group and reach the duration helper
            // together.
            foreach (var applicationDailyActivity in userDailyWebsiteActivitiesGroup)
            {
                // SingleOrDefault returns null when nothing matches, and that group is then
                // skipped. If more than one daily application row matches the key, it throws.
                var dailyApplicationActivity = this._userDailyApplicationActivityRepository.GetAll()
                    .Where(x => x.StartOfUnit == applicationDailyActivity.Key.StartOfUnit)
                    .Where(x => x.Application.OriginalFileName == applicationDailyActivity.Key.OriginalFileName)
                    .Where(x => x.Application.ProductName == applicationDailyActivity.Key.ProductName)
                    .Where(x => x.Application.Company == applicationDailyActivity.Key.Company)
                    .Where(x => x.UserId == applicationDailyActivity.Key.UserId).SingleOrDefault();

                if (dailyApplicationActivity != null)
                {
                    this._websiteWebsiteDurationHelper.UpdateApplicationDuration(
                        dailyApplicationActivity,
                        applicationDailyActivity.ToList());
                }
            }

            // Remove empty activity units
            this.RemoveEmptyActivityUnits();

            // Add new activity units
            this.AddNewActivityUnits();

            // Clear cache
            var userIds = rawWebsiteActivities.Select(u => u.UserId).Distinct();
            // The user ids come from the whole raw input, so users whose activities were all
            // suspended or skipped are cleared too. Distinct clears each user once.
            foreach (var userId in userIds)
            {
                this._timeCacheService.ClearUserCache(userId);
            }
        }

        /// <summary>
        /// Across all three entity types, an entity with Id 0 and a non-zero Duration is passed to
        /// AddRange. An entity with Id 0 and Duration 0 is passed to no repository. The Any checks
        /// avoid calling AddRange with an empty list.
        /// </summary>
        private void AddNewActivityUnits()
        {
            var newUserDailyWebsiteActivityUnits =
                this._processingCache.GetEntities<UserDailyWebsiteActivity>().Where(
                    x => x.Id == 0 && x.Duration != 0).ToList();
            if (newUserDailyWebsiteActivityUnits.Any())
            {
                this._userDailyWebsiteActivityRepository.AddRange(newUserDailyWebsiteActivityUnits);
            }

            var newUserWebsiteActivityUnits =
                this._processingCache.GetEntities<UserWebsiteActivityUnit>().Where(x => x.Id == 0 && x.Duration != 0)
                    .ToList();
            if (newUserWebsiteActivityUnits.Any())
            {
                this._userWebsiteActivityUnitRepository.AddRange(newUserWebsiteActivityUnits);
            }

            var privateActivityUnits =
                this._processingCache.GetEntities<PrivateActivityUnit>().Where(x => x.Id == 0 && x.Duration != 0)
                    .ToList();
            if (privateActivityUnits.Any())
            {
                this._privateActivityUnitsRepository.AddRange(privateActivityUnits);
            }
        }

        /// <summary>
        /// An entity with a non-zero Id counts as stored here and is removed from its repository
        /// when its duration is empty. Website and daily units qualify at exactly 0, while private
        /// units qualify at 0 or below.
        /// </summary>
        private void RemoveEmptyActivityUnits()
        {
            var allUserWebsiteActivityUnits = this._processingCache.GetEntities<UserWebsiteActivityUnit>();

            var allUserDailyWebsiteActivityUnits = this._processingCache.GetEntities<UserDailyWebsiteActivity>();

            var allPrivateActivityUnits = this._processingCache.GetEntities<PrivateActivityUnit>();

            var zeroSecondDurationUserWebsiteActivityUnits =
                allUserWebsiteActivityUnits.Where(x => x.Duration == 0 && x.Id != 0).ToList();

            var zeroSecondDurationUserDailyWebsiteActivityUnits =
                allUserDailyWebsiteActivityUnits.Where(a => a.Duration == 0 && a.Id != 0).ToList();

            var validPrivateActivityUnits = allPrivateActivityUnits.Where(x => x.Id != 0 && x.Duration <= 0).ToList();

            if (zeroSecondDurationUserWebsiteActivityUnits.Any())
            {
                this._userWebsiteActivityUnitRepository.RemoveRange(zeroSecondDurationUserWebsiteActivityUnits);

                // After the stored zero-duration units are removed, the unsaved zero-duration ones
                // (Id 0) are added to the same list. Cache entries of type
                // UserApplicationActivityUnit are then evicted by an ActivityUnitKey built from
                // each listed unit. The unsaved units join only when at least one stored unit had
                // zero duration. For example, stored A (Id 5, 0 s) and new B (Id 0, 0 s) give
                // RemoveRange A, while the eviction covers both A and B.
                zeroSecondDurationUserWebsiteActivityUnits.AddRange(
                    allUserWebsiteActivityUnits.Where(x => x.Id == 0 && x.Duration == 0));

                this._processingCache.RemoveEntities<UserApplicationActivityUnit>(
                    zeroSecondDurationUserWebsiteActivityUnits.Select(x => new ActivityUnitKey(x)));
            }

            if (zeroSecondDurationUserDailyWebsiteActivityUnits.Any())
            {
                this._userDailyWebsiteActivityRepository.RemoveRange(zeroSecondDurationUserDailyWebsiteActivityUnits);

                // Follows the same pattern for daily website rows, but evicts
                // UserDailyApplicationActivity entries from the processing cache.
                zeroSecondDurationUserDailyWebsiteActivityUnits.AddRange(
                    allUserDailyWebsiteActivityUnits.Where(x => x.Id == 0 && x.Duration == 0));

                this._processingCache.RemoveEntities<UserDailyApplicationActivity>(
                    zeroSecondDurationUserDailyWebsiteActivityUnits.Select(x => new ActivityUnitKey(x)));
            }

            // Private units are only removed from the repository; no processing cache entries are
            // evicted for them.
            if (validPrivateActivityUnits.Any())
            {
                this._privateActivityUnitsRepository.RemoveRange(validPrivateActivityUnits);
            }
        }
    }
}
