/*
 * Request and response shapes for time spent, matching the domain classes of the same names. The
 * response leaves out ProductivityLevel, which the domain response carries, and marks each of its
 * remaining properties Required.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.BusinessView.DomainModel;

namespace Tallarel.BusinessView.UnifiedApplications.RestModel
{
    public class UnifiedApplicationsTimeSpent
    {
        public DateTime From { get; set; }

        public int GroupId { get; set; }

        public ProductivityLevel ProductivityLevel { get; set; }

        public DateTime To { get; set; }
    }

    public class UnifiedApplicationsTimeSpentResponse
    {
        [Required]
        public int CountOfUsersWithException { get; set; }

        [Required]
        public int Id { get; set; }

        [Required]
        public bool IsExceptionInGroup { get; set; }

        [Required]
        public string Name { get; set; }

        [Required]
        public int TimeOfUse { get; set; }
    }
}
