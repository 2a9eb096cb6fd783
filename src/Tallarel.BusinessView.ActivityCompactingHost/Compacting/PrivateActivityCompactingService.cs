/*
 * Converts a raw website or application activity into private activity units, one per rendered
 * time window, and passes each unit to the repository's Compact. Both ProcessSingle overloads
 * first split the activity into windows with the renderer for its own type. They then share
 * CompactPrivateActivity, which copies the user, the window start and the window length in whole
 * seconds into each unit.
 */
namespace Tallarel.BusinessView.ActivityCompactingHost.Compacting
{
    using System.Collections.Generic;

    using Tallarel.BusinessView.DomainModel;
    using Tallarel.BusinessView.DomainModel.Applications;
    using Tallarel.BusinessView.DomainModel.Websites;
    using Tallarel.BusinessView.PrivateActivities;
    using Tallarel.nVision.Web.DomainCore.Repository;

    public class PrivateActivityCompactingService : IPrivateActivityService
    {
        /// <summary>
        /// Each activity type has its own renderer, injected already configured. The overload that
        /// is called decides which renderer splits the activity.
        /// </summary>
        private readonly ActivityTimeWindowsRenderer<RawFullApplicationActivity>
            _applicationActivityTimeWindowsRenderer;

        private readonly IPrivateActivityUnitsRepository _privateActivityUnitsRepository;
        private readonly ActivityTimeWindowsRenderer<RawFullWebsiteActivity> _websiteActivityTimeWindowsRenderer;

        public PrivateActivityCompactingService(
            IPrivateActivityUnitsRepository privateActivityUnitsRepository,
            ActivityTimeWindowsRenderer<RawFullWebsiteActivity> websiteActivityTimeWindowsRenderer,
            ActivityTimeWindowsRenderer<RawFullApplicationActivity> applicationActivityTimeWindowsRenderer)
        {
            this._privateActivityUnitsRepository = privateActivityUnitsRepository;
            this._websiteActivityTimeWindowsRenderer = websiteActivityTimeWindowsRenderer;
            this._applicationActivityTimeWindowsRenderer = applicationActivityTimeWindowsRenderer;
        }

        public void ProcessSingle(RawFullWebsiteActivity compactWeb)
        {
            var applicationTimeWindows = this._websiteActivityTimeWindowsRenderer.RenderTimeWindows(compactWeb);
            this.CompactPrivateActivity(applicationTimeWindows);
        }

        public void ProcessSingle(RawFullApplicationActivity compactApp)
        {
            var applicationTimeWindows = this._applicationActivityTimeWindowsRenderer.RenderTimeWindows(compactApp);
            this.CompactPrivateActivity(applicationTimeWindows);
        }

        private void CompactPrivateActivity(IEnumerable<IActivityApplication> applicationTimeWindows)
        {
            foreach (var compactApp in applicationTimeWindows)
            {
                // The cast truncates the window length to whole seconds, so a window of 59.8
                // seconds is stored as 59.
                var privateActivityUnit = new PrivateActivityUnit
                    {
                        UserId = compactApp.UserId,
                        StartOfUnit = compactApp.StartOf,
                        Duration = (int)compactApp.Length.TotalSeconds
                    };

                // Compact runs once for each window. The repository decides how each unit combines
                // with units that are already stored.
                this._privateActivityUnitsRepository.Compact(privateActivityUnit);
            }
        }
    }
}
