/*
 * Supplies a cron expression for each runner type, used to schedule its job.
 */
using System;

namespace Tallarel.Helpdesk.Scheduler
{
    public interface IRunnerConfigProvider
    {
        string Get(Type runnerType);
    }
}
