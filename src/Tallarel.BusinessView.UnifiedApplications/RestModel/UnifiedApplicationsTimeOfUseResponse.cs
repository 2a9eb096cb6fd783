/*
 * Response shape for one application's time of use, with its name, type, productivity, total time
 * and per-user usages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Tallarel.BusinessView.DomainModel.DTO.Users;
using Tallarel.BusinessView.RestModels.Resources.Applications;

namespace Tallarel.BusinessView.UnifiedApplications.RestModel
{
    public class UnifiedApplicationsTimeOfUseResponse
    {
        [Required]
        public ApplicationType ApplicationType { get; set; }

        public String FriendlyName { get; set; }

        [Required]
        public Int32 Id { get; set; }

        [Required]
        public ProductivityLevel Productivity { get; set; }

        [Required]
        public Int32 TotalTime { get; set; }

        /// <summary>
        /// Usages has no initializer, unlike the list in the domain response, so it stays null
        /// until assigned.
        /// </summary>
        [Required]
        public List<UnifiedApplicationsTimeOfUseUser> Usages { get; set; }
    }
}
