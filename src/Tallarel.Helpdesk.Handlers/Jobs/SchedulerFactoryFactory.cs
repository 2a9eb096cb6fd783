/*
 * Builds a Quartz StdSchedulerFactory whose only configured property is the scheduler instance
 * name; each call returns a new factory.
 */
using System.Collections.Specialized;
using Quartz;
using Quartz.Impl;

namespace Tallarel.Helpdesk.Handlers.Jobs
{
    internal static class SchedulerFactoryFactory
    {
        public static StdSchedulerFactory GetFactory()
        {
            NameValueCollection properties = new NameValueCollection { { "quartz.scheduler.instanceName", "Scheduler_Helpdesk" } };

            return new StdSchedulerFactory(properties);
        }
    }
}
