/*
 * Request body to rename a category. The string Id picks it and Name is the new name.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.RestModels.Resources.Update
{
    public class CategoryUpdate
    {
            [Required]
            public string Id { get; set; }

            [Required]
            public string Name { get; set; }
    }
}
