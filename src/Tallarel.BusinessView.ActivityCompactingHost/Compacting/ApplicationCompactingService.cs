/*
 * Turns one raw application activity into one UserApplicationActivityUnit per window returned by
 * the injected renderer. Each unit gets the given application and the window's user, start, length
 * and title, and is then passed to the repository in the order the renderer yields the windows.
 * Both collaborators come from the constructor and the service keeps no other state, so each call
 * depends only on its arguments and those two objects.
 */
using Tallarel.BusinessView.Applications;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.nVision.Web.DomainCore.Helpers;

namespace Tallarel.BusinessView.ActivityCompactingHost.Compacting
{
    using Application = Tallarel.BusinessView.DomainModel.Applications.Application;
    /// <summary>
    /// Writes one activity into per-slot application units using the injected window config.
    /// Merging into existing units is left to the repository Compact call.
    /// </summary>
    public class ApplicationCompactingService : IActivityCompactingService<RawFullApplicationActivity, Application>
    {
        private readonly ActivityTimeWindowsRenderer<RawFullApplicationActivity> _activityTimeWindowsRenderer;
        private readonly IUserApplicationActivityUnitRepository _userApplicationActivityUnitRepository;

        public ApplicationCompactingService(
            IUserApplicationActivityUnitRepository userApplicationActivityUnitRepository,
            ActivityTimeWindowsRenderer<RawFullApplicationActivity> activityTimeWindowsRenderer)
        {
            _userApplicationActivityUnitRepository = userApplicationActivityUnitRepository;
            _activityTimeWindowsRenderer = activityTimeWindowsRenderer;
        }

        public void ProcessSingle(Application application, RawFullApplicationActivity compactApp)
        {
            // Each rendered window becomes its own unit below, so an empty result writes nothing.
            var singleTimeWindowActivities = _activityTimeWindowsRenderer.RenderTimeWindows(compactApp);

            foreach (var compactWindow in singleTimeWindowActivities)
            {
                // Duration is stored in whole seconds because the int cast truncates, so a 90.7 s
                // window is stored as 90.
                var userApplicationActivityUnit = new UserApplicationActivityUnit
                {
                    Application = application,
                    UserId = compactWindow.UserId,
                    StartOfUnit = compactWindow.StartOf,
                    Duration = (int)compactWindow.Length.TotalSeconds,
                    Titles = compactWindow.Title
                };

                _userApplicationActivityUnitRepository.Compact(userApplicationActivityUnit);
            }
        }
    }
}
