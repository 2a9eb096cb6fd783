/*
 * Identifies scheduled jobs: each concrete key pairs a JobType with an identifier equal to that
 * enum value's name, which is used as the Quartz job name.
 */
using System;

namespace Tallarel.BusinessView.Scheduler
{
    public abstract class JobKey
    {
        protected JobKey(String identifier)
        {
            Identifier = identifier;
        }

        public String Identifier { get; private set; }
        public abstract JobType JobType { get; }
    }

    public class ProductivityAlertsJobKey : JobKey
    {
        /// <summary>
        /// Identifier becomes "ProductivityAlerts", the same text that JobType.ToString() gives.
        /// </summary>
        public ProductivityAlertsJobKey() : base(JobType.ProductivityAlerts.ToString())
        {
        }
        
        public override JobType JobType => JobType.ProductivityAlerts;
    }

    public class DataRetentionJobKey : JobKey
    {
        public DataRetentionJobKey() : base(JobType.DataRetention.ToString())
        {
        }

        public override JobType JobType => JobType.DataRetention;
    }
}
