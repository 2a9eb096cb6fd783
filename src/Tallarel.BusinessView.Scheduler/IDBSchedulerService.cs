/*
 * Declares the kinds of scheduled job and the contract for adding, removing and querying cron
 * jobs, on top of task-host start and stop.
 */
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Host;

namespace Tallarel.BusinessView.Scheduler
{
    public enum JobType
    {
        ProductivityAlerts
      , DataRetention
    }

    public interface IDBSchedulerService : ITaskHostDisposable
    {
        void ScheduleCronJob<TJob>(JobKey key)
            where TJob : IExecutable;
        void DeleteScheduleCronJob<TJob>(JobKey key);

        bool IsScheduledCronJob(JobKey key);
    }
}
