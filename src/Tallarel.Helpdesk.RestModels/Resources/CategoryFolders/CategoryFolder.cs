/*
 * A category folder whose Parent links to the enclosing folder, so following Parent walks up the
 * hierarchy one folder at a time.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.CategoryFolders
{
    public class CategoryFolder
    {
        [Required]
        public bool Deleted { get; set; }

        [Required]
        public Guid Id { get; set; }

        [Required]
        public string Name { get; set; }

        [Required]
        public int Order { get; set; }

        public CategoryFolder Parent { get; set; }
    }
}
