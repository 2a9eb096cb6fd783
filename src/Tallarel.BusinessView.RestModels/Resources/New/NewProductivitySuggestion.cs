/*
 * Request body suggesting a productivity level for one item. ApplicationId with ApplicationType
 * names the item, Comment explains the request, and Productivity is the proposed level.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.BusinessView.RestModels.Resources.Applications;
using ProductivityLevel = Tallarel.BusinessView.RestModels.Resources.Applications.ProductivityLevel;

namespace Tallarel.BusinessView.RestModels.Resources.New
{
    public class NewProductivitySuggestion
    {
        [Required]
        public int ApplicationId { get; set; }

        [Required]
        public ApplicationType ApplicationType { get; set; }

        [Required]
        public string Comment { get; set; }

        [Required]
        public ProductivityLevel Productivity { get; set; }
    }
}
