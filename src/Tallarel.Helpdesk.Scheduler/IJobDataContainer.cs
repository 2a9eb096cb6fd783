using System.Collections.Generic;

namespace Tallarel.Helpdesk.Scheduler
{
    /// <summary>
    /// An executable that receives its job's stored data, and the scheduled fire time under
    /// "ScheduledFireTimeUtc", before it runs.
    /// </summary>
    public interface IJobDataContainer
    {
        IDictionary<string, object> Data { get; set; }
    }
}
