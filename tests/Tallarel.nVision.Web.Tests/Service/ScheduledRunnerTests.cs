using Xunit;

namespace Tallarel.nVision.Web.Tests.Service
{
    [Collection("service")]
    public class ScheduledRunnerTests
    {
        private readonly StartedService _service;

        public ScheduledRunnerTests(StartedService service) => _service = service;

        /// <summary>Each of the Helpdesk's cron runners, in the in-memory scheduler the service starts (Tallarel.nVision.Web.Scheduler), runs through when fired.</summary>
        [Fact]
        public void HelpdeskCronRunners_EachRunsThroughWhenFired()
        {
            Assert.Equal(new[]
            {
                "AbsenceEventWatcherRunner: ok", "AutomationsRunner: ok", "EventCleanerRunner: ok", "FileCleanerRunner: ok",
                "FinishedFileStreamCleanerRunner: ok", "NotificationCleanerRunner: ok", "PendingFileStreamCleanerRunner: ok", "StatisticsRunner: ok"
            }, _service.FireJobs("Scheduler_Helpdesk"));
        }
    }
}
