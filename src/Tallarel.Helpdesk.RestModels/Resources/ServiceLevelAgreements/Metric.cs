/*
 * Describes an SLA metric: a time limit with its resolve type, calendar options for working hours,
 * free work days and a Week, its conditions, and a subscriber email.
 */
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements
{
    public class Metric
    {
        [Required]
        public Guid Id { get; set; }

        /// <summary>
        /// ArchiveDate is nullable yet [Required], so validation rejects a null value.
        /// </summary>
        [Required]
        public DateTime? ArchiveDate { get; set; }

        [Required]
        public List<MetricConditionRest> Conditions { get; set; }

        [Required]
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Description is the only property here without [Required].
        /// </summary>
        public string Description { get; set; }

        [Required]
        public string Name { get; set; }

        [Required]
        public Guid ServiceLevelAgreementId { get; set; }

        [Required]
        public string SubscriberEmail { get; set; }

        [Required]
        public double TimeLimit { get; set; }

        [Required]
        public TimeResolveType TimeResolveType { get; set; }

        [Required]
        public bool UseFreeWorkDays { get; set; }

        [Required]
        public bool UseWorkingHours { get; set; }

        [Required]
        public Week Week { get; set; }
    }
}
