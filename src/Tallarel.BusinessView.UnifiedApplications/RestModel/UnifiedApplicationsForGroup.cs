/*
 * Response shape for one application in a group list. It shares its name with the class in the
 * Domain namespace, so the imported namespace decides which one a file sees. It has HasIcon,
 * ActivityTime, ProductivityType and ExceptionGroupId, which the domain row lacks, and it has no
 * IconHash, TimeOfUse or FirstTimeDetection.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.RestModels.Resources.Categories;

namespace Tallarel.BusinessView.UnifiedApplications.RestModel
{
    public class UnifiedApplicationsForGroup
    {
        public Int32? ActivityTime { get; set; }

        [Required]
        public UnifiedApplicationType ApplicationType { get; set; }

        public Category Category { get; set; }
        public Guid? ExceptionGroupId { get; set; }

        [Required]
        public Boolean HasIcon { get; set; }

        [Required]
        public Int32 Id { get; set; }

        [Required]
        public Boolean IsExceptionByOtherMembers { get; set; }

        [Required]
        public Boolean IsExceptionInGroup { get; set; }

        public String Name { get; set; }

        [Required]
        public ProductivityLevel ProductivityType { get; set; }
    }
}
