/*
 * A node of a nested category-folder tree: Children holds nodes of the same type, so a whole tree
 * fits in one payload, and each node may carry a form.
 */
using Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Categories
{
    public class CategoryFolderTree
    {
        [Required]
        public Guid Id { get; set; }

        [Required]
        public string Name { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Nullable, so a missing value stays null rather than false, and [Required] then rejects
        /// it.
        /// </summary>
        [Required]
        public bool? Default { get; set; }

        [Required]
        public int Order { get; set; }
        public IEnumerable<CategoryFolderTree> Children { get; set; }
        public CustomFieldFormModelWithoutCategories CustomFieldForm { get; set; }
    }
}
