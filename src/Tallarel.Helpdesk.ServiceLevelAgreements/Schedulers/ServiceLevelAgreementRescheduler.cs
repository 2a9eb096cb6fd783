/*
 * Rebuilds the working-hours and free-work-day triggers when a cached flag asks for it. Reschedule
 * reads a QuartzReschedule entry from the cache. If there is no entry or its flag is set, it
 * deletes every stored trigger and job whose name starts with the two schedulers' prefixes. It
 * then adds fresh triggers for each metric that uses working hours and for each free work day not
 * yet ended, and caches the flag as false so later calls do nothing until it is set again.
 */
using System.Linq;
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.Helpdesk.ServiceLevelAgreements.FreeWorkDays;
using Tallarel.Core.Domain;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Schedulers
{
    /// <summary>
    /// Cache entry flag; a missing entry is treated the same as NeedReschedule being true, so the
    /// first call after the cache is cleared rebuilds everything.
    /// </summary>
    internal class QuartzReschedule
    {
        public bool NeedReschedule { get; set; }
    }

    internal class ServiceLevelAgreementRescheduler : IServiceLevelAgreementRescheduler
    {
        private readonly ICacheService _cacheService;
        private readonly IRawSqlContext _dbContext;
        private readonly IFreeWorkDayScheduler _freeWorkDayScheduler;
        private readonly IFreeWorkDaysRepository _freeWorkDaysRepository;
        private readonly IMetricRepository _metricRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger _logger;
        private readonly IWeekDayWorkHoursScheduler _weekDayWorkHoursScheduler;

        public ServiceLevelAgreementRescheduler(IWeekDayWorkHoursScheduler weekDayWorkHoursScheduler,
            IFreeWorkDayScheduler freeWorkDayScheduler,
            IMetricRepository metricRepository,
            IFreeWorkDaysRepository freeWorkDaysRepository,
            IRawSqlContext dbContext,
            ICacheService cacheService,
            ILoggerFactory loggerFactory,
            IUnitOfWork unitOfWork)
        {
            _weekDayWorkHoursScheduler = weekDayWorkHoursScheduler;
            _freeWorkDayScheduler = freeWorkDayScheduler;
            _metricRepository = metricRepository;
            _freeWorkDaysRepository = freeWorkDaysRepository;
            _dbContext = dbContext;
            _cacheService = cacheService;
            _logger = loggerFactory.Get("SLA");
            _unitOfWork = unitOfWork;
        }

        public void Reschedule()
        {
            var reScheduleData = _cacheService.Get<QuartzReschedule>();
            if (reScheduleData == null || reScheduleData.NeedReschedule)
            {
                _logger.Info("Force Reschedule triggers");
                // Deleting must run before adding, since the delete patterns would also match the
                // triggers just added.
                DeleteOldTriggers();
                AddNewTriggers();
                reScheduleData = new QuartzReschedule {NeedReschedule = false};
                _cacheService.Set(reScheduleData);
                _unitOfWork.SaveChangesAsync();
            }
        }

        private void AddNewTriggers()
        {
            // metric triggers 
            var useWorkingHoursMetrics = _metricRepository.GetAll().Where(metric => metric.UseWorkingHours).ToList();
            foreach (var metric in useWorkingHoursMetrics)
            {
                // Each week day of a metric gets its own start and end trigger pair.
                foreach (var weekDayWorkHours in metric.WeekWorkingHours.WeekDays)
                {
                    _weekDayWorkHoursScheduler.AddTrigger(metric, weekDayWorkHours);
                }
            }

            // free work day triggers
            var now = SystemTime.UtcNow;
            // Days whose EndDate is at or before now are skipped; a day still in progress gets
            // both its start and end triggers again.
            var newFreeWorkDays = _freeWorkDaysRepository.GetAll().Where(fwd => fwd.EndDate > now).ToList();
            foreach (var freeWorkDay in newFreeWorkDays)
            {
                _freeWorkDayScheduler.AddOrUpdateTrigger(freeWorkDay);
            }
        }

        private void DeleteOldTriggers()
        {
            // Rows in the cron and simple trigger tables go first, then the trigger rows, then the
            // job details, so child rows are removed before the rows they reference in the Quartz
            // table layout. The LIKE patterns match the key prefixes used by
            // WeekDayWorkHoursScheduler and FreeWorkDayScheduler.
            const string sql = @"
                DELETE FROM helpdesk.""qrtz_cron_triggers""
                    WHERE trigger_name LIKE 'workingWeekDayHoursTrigger%';

                DELETE FROM helpdesk.""qrtz_simple_triggers""
                    WHERE trigger_name LIKE 'freeWorkDayTrigger%';

                DELETE FROM helpdesk.""qrtz_triggers""
                    WHERE trigger_name LIKE 'workingWeekDayHoursTrigger%'
                    OR trigger_name LIKE 'freeWorkDayTrigger%';

                DELETE FROM helpdesk.""qrtz_job_details""
                    WHERE ""job_name"" LIKE 'workingWeekDayHoursTrigger%'
                    OR ""job_name"" LIKE 'freeWorkDayTrigger%';
                ";
            
            _dbContext.SetRawCommandTimeout();
            _dbContext.ExecuteSqlCommand(sql, null);
        }
    }
}
