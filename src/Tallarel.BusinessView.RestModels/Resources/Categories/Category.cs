/*
 * A category as a string Id and a Name, both required. CategoryUsage extends it with usage
 * figures.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.BusinessView.DomainModel;

namespace Tallarel.BusinessView.RestModels.Resources.Categories
{
    public class Category
    {
        [Required]
        public string Id { get; set; }

        [Required]
        public string Name { get; set; }
    }
}
