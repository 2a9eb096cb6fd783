/*
 * One application or website as seen for a user. It carries identity, names, category,
 * productivity, an icon flag, optional activity totals and the groups where it is an exception.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Tallarel.BusinessView.Domain.Model.Users.Group.Rest;

namespace Tallarel.BusinessView.RestModels.User
{
    public class UserApplicationsWithExceptions
    {
        public ActivityData Activity { get; set; }
        [Required]
        public Resources.Applications.ApplicationType ApplicationType { get; set; }
        public Resources.Categories.Category Category { get; set; }

        [Required]
        public List<SimpleGroup> ExceptionGroups { get; set; }

        [Required]
        public bool HasIcon { get; set; }

        [Required]
        public int Id { get; set; }

        public string Name { get; set; }

        [Required]
        public string OriginalName { get; set; }

        /// <summary>
        /// Typed as DomainModel.ProductivityLevel rather than the Resources.Applications enum that
        /// Application uses.
        /// </summary>
        [Required]
        public DomainModel.ProductivityLevel ProductivityType { get; set; }
    }
}
