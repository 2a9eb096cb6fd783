/*
 * Property bag for a metric: conditions, a time limit, a resolve type, working-hours and free-day
 * flags and a week schedule. It also converts implicitly to ServiceLevelAgreementUpdate.
 */
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.Vision.Web.PropertyUpdater;
using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.RestModels.New
{
    public class NewMetric
    {
        public IEnumerable<NewMetricCondition> Conditions { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
        public Guid SlaId { get; set; }
        public string SubscriberEmail { get; set; }
        public int TimeLimit { get; set; }
        public TimeResolveType TimeResolveType { get; set; }
        public bool UseFreeWorkDays { get; set; }
        public bool UseWorkingHours { get; set; }
        public NewWeek Week { get; set; }

        /// <summary>
        /// Only Name and Description carry over. Each PropertyUpdater gets true as its first
        /// argument only for a non-null, non-empty string, so Name "" gives (false, "") and "Gold"
        /// gives (true, "Gold"). A null newMetric throws NullReferenceException.
        /// </summary>
        public static implicit operator ServiceLevelAgreementUpdate(NewMetric newMetric)
        {
            return new ServiceLevelAgreementUpdate
            {
                Name = new PropertyUpdater<string>(!string.IsNullOrEmpty(newMetric.Name), newMetric.Name),
                Description = new PropertyUpdater<string>(!string.IsNullOrEmpty(newMetric.Description), newMetric.Description)
            };
        }
    }
}
