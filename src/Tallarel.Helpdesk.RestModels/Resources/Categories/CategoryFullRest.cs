/*
 * Adds to the category-with-form shape the user groups it is visible to, as a required ticket list
 * and an optional article list.
 */
using Tallarel.Helpdesk.RestModels.Resources.Users;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Categories
{
    public class CategoryFullRest : CategoryWithCustomForm
    {
        [Required]
        public UserGroup[] TicketCategoryVisibleForGroups { get; set; }
        public UserGroup[] ArticleCategoryVisibleForGroups { get; set; }
    }
}
