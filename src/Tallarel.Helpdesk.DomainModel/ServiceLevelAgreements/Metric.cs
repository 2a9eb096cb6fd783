/*
 * Describes one SLA metric: a limit, how time is resolved, whether free workdays and working hours
 * count, a weekly working-hour calendar and a list of conditions. The public constructor fills all
 * of these, generates the Id and stamps the creation time, while the owning agreement and the
 * archive date are set afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements
{
    public class Metric : IEntity<Guid>
    {
        public Metric(int limit, TimeResolveType type, bool useFreeWorksDays, bool useWorkingHours, Week weekWorkingHours, IEnumerable<MetricCondition> conditions, string subscriberEmail = null) : this()
        {
            Id = Guid.NewGuid();
            SubscriberEmail = subscriberEmail;
            Limit = limit;
            TimeResolveType = type;
            UseFreeWorkDays = useFreeWorksDays;
            UseWorkingHours = useWorkingHours;
            WeekWorkingHours = weekWorkingHours;
            // ToList snapshots the sequence, so later changes to the caller's collection don't
            // reach the metric; a null sequence throws ArgumentNullException.
            Conditions = conditions.ToList();
            // The time comes from SystemTime rather than from DateTime.UtcNow directly.
            CreationDate = SystemTime.UtcNow;
        }
        protected Metric()
        {
        }
        public DateTime? ArchiveDate { get; set; }
        public virtual ICollection<MetricCondition> Conditions { get; set; }
        public DateTime CreationDate { get; set; }
        public Guid Id { get; set; }
        public int Limit { get; private set; }
        public virtual ServiceLevelAgreement ServiceLevelAgreement { get; set; }
        public string SubscriberEmail { get; set; }
        public TimeResolveType TimeResolveType { get; set; }
        public bool UseFreeWorkDays { get; set; }
        public bool UseWorkingHours { get; set; }
        public virtual Week WeekWorkingHours { get; set; }
    }
}
