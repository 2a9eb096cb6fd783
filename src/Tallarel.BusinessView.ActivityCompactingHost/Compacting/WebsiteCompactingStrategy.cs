/*
 * Decides whether a raw website activity is compacted at all. If it is, the same website,
 * application and activity go first to the window-level WebsiteCompactingService and then to the
 * daily WebsiteDailyCompactingService.
 */
namespace Tallarel.BusinessView.ActivityCompactingHost.Compacting
{
    using Tallarel.BusinessView.ActivityCompactingHost.Compacting.PreProcessing;
    using Tallarel.BusinessView.DomainModel;
    using Tallarel.BusinessView.DomainModel.Applications;
    using Tallarel.BusinessView.DomainModel.Websites;

    public class WebsiteCompactingStrategy : IWebsiteCompactingStrategy
    {
        private readonly WebsiteCompactingService _websiteCompactingService;

        private readonly WebsiteDailyCompactingService _websiteDailyCompactingService;

        private readonly IActivityPreProcessor _activityPreProcessor;

        public WebsiteCompactingStrategy(
            WebsiteCompactingService websiteCompactingService,
            WebsiteDailyCompactingService websiteDailyCompactingService,
            IActivityPreProcessor activityPreProcessor)
        {
            this._websiteCompactingService = websiteCompactingService;
            this._websiteDailyCompactingService = websiteDailyCompactingService;
            this._activityPreProcessor = activityPreProcessor;
        }

        public void ProcessSingle(
            Website website,
            Application application,
            RawFullWebsiteActivity compactWeb)
        {
            // ValidateAndFixActivity always runs first and may adjust compactWeb before either
            // service reads it. The activity passes when the OK flag is set in the result, even if
            // other flags are set as well. Activities marked Private are skipped here, so neither
            // service ever sees them.
            if (this._activityPreProcessor.ValidateAndFixActivity(compactWeb).HasFlag(ActivityValidationResult.OK)
                && !compactWeb.Private)
            {
                this._websiteCompactingService.ProcessSingle(
                        website,
                        application,
                        compactWeb);
                this._websiteDailyCompactingService.ProcessSingle(
                        website,
                        application,
                        compactWeb);
            }
        }
    }
}
