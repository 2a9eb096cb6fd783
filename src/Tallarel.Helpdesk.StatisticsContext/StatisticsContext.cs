/*
 * Keeps statistics as a JSON string, so each read returns a newly deserialized object and changing
 * it does not alter the stored state. Reads and writes run under one lock, and failures are logged
 * instead of thrown.
 */
using Tallarel.HelpDesk.Statistics;
using Tallarel.Helpdesk.DomainModel.Statistics;
using Tallarel.nVision.Web.DomainCore.Logging;
using Newtonsoft.Json;
using System;

namespace Tallarel.Helpdesk.StatisticsContext
{
    public class StatisticsContext : IStatisticsContext
    {
        /// <summary>
        /// Static, so every instance shares this one lock even though each holds its own data.
        /// </summary>
        private static Object LockObj = new Object();
        private readonly ILogger _logger;
        private string _statisticsData = "";

        public StatisticsContext(ILoggerFactory loggerFactory)
        {
            _logger = loggerFactory.Get("Statistics");
        }

        public StatisticsData Statistics
        {
            get
            {
                try
                {
                    lock (LockObj)
                    {
                        return JsonConvert.DeserializeObject<StatisticsData>(_statisticsData);
                    }
                }
                catch (Exception e)
                {
                    _logger.Error(e);
                    // A failed read yields a new empty object instead of raising the exception.
                    return new StatisticsData();
                }
            }
            set
            {
                try
                {
                    lock (LockObj)
                    {
                        _statisticsData = JsonConvert.SerializeObject(value);
                    }
                }
                catch (Exception e)
                {
                    // If serialization fails, the previously stored JSON stays as it was.
                    _logger.Error(e);
                }
            }
        }
    }
}
