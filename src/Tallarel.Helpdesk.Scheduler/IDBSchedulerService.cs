using System.Collections.Generic;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Host;

namespace Tallarel.Helpdesk.Scheduler
{
    /// <summary>
    /// The kinds of one-off jobs the service level agreements schedule; each kind fires with its
    /// own trigger priority.
    /// </summary>
    public enum JobType
    {
        MetricOverRun,
        FreeWorkDayStarted,
        FreeWorkDayEnded,
        WorkingWeekDayStarted,
        WorkingWeekDayEnded
    }

    /// <summary>
    /// The Helpdesk scheduler whose jobs and triggers persist in the database, so a job planned
    /// for a date still fires after a restart.
    /// </summary>
    public interface IDBSchedulerService : ITaskHostDisposable
    {
        /// <summary>
        /// Plans one run of <typeparamref name="TJob"/> at <paramref name="date"/> with the given
        /// job data, replacing a job planned under the same key.
        /// </summary>
        void ScheduleSimpleJob<TJob>(JobKey key, System.DateTime date, IDictionary<string, object> data)
            where TJob : IExecutable;

        /// <summary>
        /// Removes the trigger named by the key's identifier, and with it the job.
        /// </summary>
        void UnscheduleJob(string identifier);
    }
}
