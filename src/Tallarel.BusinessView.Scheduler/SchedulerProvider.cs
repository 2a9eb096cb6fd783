/*
 * Supplies the base scheduler provider with this application's Quartz data source name, its
 * scheduler name, and a connection string built from the relational database config for the
 * Scheduler connection origin.
 */
using Tallarel.Core.DataContext;
using Tallarel.Core.Domain.Model;
using Tallarel.nVision.Web.Scheduler;
using Quartz.Spi;

namespace Tallarel.BusinessView.Scheduler
{
    internal class SchedulerProvider : BaseSchedulerProvider
    {
        private readonly IRdbmsConfig _rdbmsConfig;

        public SchedulerProvider(IJobFactory jobFactory, IRdbmsConfig rdbmsConfig) : base(jobFactory)
        {
            _rdbmsConfig = rdbmsConfig;
        }

        protected override string _dataSourceName => "default_bv";

        protected override string _quartzConnectionString => _rdbmsConfig.ToConnectionString(ConnectionOriginType.Scheduler, true);

        protected override string _schedulerName => "QuartzScheduler_BV";
    }
}
