/*
 * Adds usage figures to a category: a Percentage as a double and an integer Total.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.RestModels.Resources.Categories
{
    public class CategoryUsage : Category
    {
        [Required]
        public double Percentage { get; set; }

        [Required]
        public int Total { get; set; }
    }
}
