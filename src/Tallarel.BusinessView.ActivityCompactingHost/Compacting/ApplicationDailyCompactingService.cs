/*
 * Splits one raw application activity into windows sized by DayWindowTimeConfig. For each window
 * it records the time spent and the first and last moments of activity inside it, then passes the
 * record to the daily repository. The same config object drives both the renderer's slicing and
 * the BVTimeWindows_Default span that caps LastActivity, so the two stay consistent only while
 * they share this instance.
 */
using Tallarel.BusinessView.Applications;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.nVision.Web.DomainCore.Helpers;
using Tallarel.nVision.Web.DomainCore.Service;

namespace Tallarel.BusinessView.ActivityCompactingHost.Compacting
{
    using Application = Tallarel.BusinessView.DomainModel.Applications.Application;
    /// <summary>
    /// Whole-day version of compacting. It always uses a one-day window built here rather than an
    /// injected one.
    /// </summary>
    public class ApplicationDailyCompactingService : IActivityCompactingService<RawFullApplicationActivity, Application>
    {
        private readonly ITimeWindowsConfig _timeWindowsConfig;
        private readonly ActivityTimeWindowsRenderer<RawFullApplicationActivity> _activityTimeWindowsRenderer;
        private readonly IUserDailyApplicationActivityRepository _userDailyApplicationActivityRepository;

        public ApplicationDailyCompactingService(
            IUserDailyApplicationActivityRepository userDailyApplicationActivityRepository)
        {
            _userDailyApplicationActivityRepository = userDailyApplicationActivityRepository;
            // The config has to exist before the renderer is built from it, and ProcessSingle also
            // reads BVTimeWindows_Default from this same field.
            _timeWindowsConfig = new DayWindowTimeConfig();
            _activityTimeWindowsRenderer = new ActivityTimeWindowsRenderer<RawFullApplicationActivity>(_timeWindowsConfig);
        }

        public void ProcessSingle(Application application, RawFullApplicationActivity compactApp)
        {
            var singleTimeWindowActivities = _activityTimeWindowsRenderer.RenderTimeWindows(compactApp);

            foreach (var compactWindow in singleTimeWindowActivities)
            {
                // FirstActivity is clamped to the activity's own start. For the first day this
                // gives the real start, not midnight.
                var firstActivity = compactWindow.StartOf < compactApp.StartOf
                    ? compactApp.StartOf
                    : compactWindow.StartOf;
                var duration = (int)compactWindow.Length.TotalSeconds;
                // LastActivity takes the earlier of the activity's end and the window's end. For
                // example, if BVTimeWindows_Default were 24 h, an activity starting at 22:00 and
                // lasting 4 h would give a first record ending at midnight and a second record,
                // starting at midnight, ending at 02:00.
                var userDailyApplicationActivity = new UserDailyApplicationActivity
                {
                    Application = application,
                    UserId = compactWindow.UserId,
                    StartOfUnit = compactWindow.StartOf,
                    Duration = duration,
                    FirstActivity = firstActivity,
                    LastActivity = compactApp.StartOf.Add(compactApp.Length) >
                                   compactWindow.StartOf.Add(_timeWindowsConfig.BVTimeWindows_Default)
                        ? compactWindow.StartOf.Add(_timeWindowsConfig.BVTimeWindows_Default)
                        : compactApp.StartOf.Add(compactApp.Length)
                };
                // Compact is called once per window, so an activity that crosses a window boundary
                // updates several daily records.
                _userDailyApplicationActivityRepository.Compact(userDailyApplicationActivity);
            }
        }
    }
}
