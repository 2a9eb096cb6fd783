/*
 * Request body for creating a category. Only its required Name is sent.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.RestModels.Resources.New
{
    public class NewCategory
    {
        [Required]
        public string Name { get; set; }
    }
}
