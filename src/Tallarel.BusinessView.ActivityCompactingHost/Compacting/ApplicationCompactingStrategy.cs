/*
 * Routes each raw activity of one application to the compacting services that update its totals.
 * The pre-processor first validates the activity and may correct it. Only activities whose result
 * carries the OK flag go further. Private activities go to the private activity service alone, and
 * all others go to both the per-unit and the daily compacting service.
 */
using System.Collections.Generic;
using Tallarel.BusinessView.ActivityCompactingHost.Compacting.PreProcessing;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Applications;

namespace Tallarel.BusinessView.ActivityCompactingHost.Compacting
{
    using Application = Tallarel.BusinessView.DomainModel.Applications.Application;
    public class ApplicationCompactingStrategy : IApplicationCompactingStrategy
    {
        private readonly IActivityPreProcessor _activityPreProcessor;
        private readonly ApplicationCompactingService _applicationCompactingService;
        private readonly ApplicationDailyCompactingService _applicationDailyCompactingService;
        private readonly IPrivateActivityService _privateActivityService;

        public ApplicationCompactingStrategy(ApplicationCompactingService applicationCompactingService,
            ApplicationDailyCompactingService applicationDailyCompactingService,
            IActivityPreProcessor activityPreProcessor, IPrivateActivityService privateActivityService)
        {
            _applicationCompactingService = applicationCompactingService;
            _applicationDailyCompactingService = applicationDailyCompactingService;
            _activityPreProcessor = activityPreProcessor;
            _privateActivityService = privateActivityService;
        }

        public void Process(Application application, IEnumerable<RawFullApplicationActivity> compactActivities)
        {
            foreach (var activity in compactActivities)
            {
                // Activities that fail validation are skipped with nothing logged or thrown, and
                // the loop moves on to the next one.
                if (_activityPreProcessor.ValidateAndFixActivity(activity).HasFlag(ActivityValidationResult.OK))
                {
                    if (activity.Private)
                        _privateActivityService.ProcessSingle(activity);
                    else
                    {
                        _applicationCompactingService.ProcessSingle(application, activity);
                        // Both services receive the same activity variable after
                        // ValidateAndFixActivity, so any in-place correction applies to unit and
                        // daily totals alike.
                        _applicationDailyCompactingService.ProcessSingle(application, activity);
                    }
                }
            }
        }
    }
}
