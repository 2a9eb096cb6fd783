using Tallarel.Core.DataContext;
using Tallarel.Core.Domain.Model;
using Tallarel.nVision.Web.Scheduler;
using Quartz.Spi;

namespace Tallarel.Helpdesk.Scheduler
{
    internal class SchedulerProvider : BaseSchedulerProvider
    {
        private readonly IRdbmsConfig _rdbmsConfig;

        public SchedulerProvider(IJobFactory jobFactory, IRdbmsConfig rdbmsConfig) : base(jobFactory)
        {
            _rdbmsConfig = rdbmsConfig;
        }

        protected override string _dataSourceName => "default_hd";

        /// <summary>
        /// The search path is the Helpdesk schema, where the job store's qrtz_* tables are.
        /// </summary>
        protected override string _quartzConnectionString => _rdbmsConfig.ToConnectionString(ConnectionOriginType.Scheduler, true);

        protected override string _schedulerName => "QuartzScheduler_HD";
    }
}
