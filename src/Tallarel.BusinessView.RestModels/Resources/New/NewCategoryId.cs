/*
 * Returns the Guid of a new category under the lowercase property id.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.RestModels.Resources.New
{
    public class NewCategoryId
    {
        [Required]
        public Guid id { get; set; }
    }
}
