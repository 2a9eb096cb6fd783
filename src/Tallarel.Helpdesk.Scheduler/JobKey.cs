/*
 * Typed keys for scheduled jobs: each subclass pairs an identifier string with one fixed JobType,
 * so callers pass a key object instead of an identifier plus a separate kind. The base class holds
 * the identifier and the subclasses add nothing but their JobType.
 */
using System;

namespace Tallarel.Helpdesk.Scheduler
{
    /// <summary>
    /// The Identifier names both the Quartz job and its trigger in group "DEFAULT".
    /// </summary>
    public abstract class JobKey
    {
        protected JobKey(String identifier)
        {
            Identifier = identifier;
        }

        /// <summary>
        /// The private setter leaves the constructor as the only place the identifier is set, so a
        /// key never changes after it is built.
        /// </summary>
        public String Identifier { get; private set; }
        /// <summary>
        /// Each subclass returns one constant value, so the kind of a key follows from its class
        /// alone.
        /// </summary>
        public abstract JobType JobType { get; }
    }

    public class MetricOverRunJobKey : JobKey
    {
        public MetricOverRunJobKey(String identifier) : base(identifier)
        {
        }

        /// <summary>
        /// Two keys built from the same identifier differ only in this value.
        /// </summary>
        public override JobType JobType => JobType.MetricOverRun;
    }

    public class FreeWorkDayStartedJobKey : JobKey
    {
        public FreeWorkDayStartedJobKey(String identifier) : base(identifier)
        {
        }

        public override JobType JobType => JobType.FreeWorkDayStarted;
    }

    public class FreeWorkDayEndedJobKey : JobKey
    {
        public FreeWorkDayEndedJobKey(String identifier) : base(identifier)
        {
        }

        public override JobType JobType => JobType.FreeWorkDayEnded;
    }

    public class WorkingWeekDayStartedJobKey : JobKey
    {
        public WorkingWeekDayStartedJobKey(String identifier) : base(identifier)
        {
        }

        public override JobType JobType => JobType.WorkingWeekDayStarted;
    }

    public class WorkingWeekDayEndedJobKey : JobKey
    {
        public WorkingWeekDayEndedJobKey(String identifier) : base(identifier)
        {
        }

        public override JobType JobType => JobType.WorkingWeekDayEnded;
    }
}
