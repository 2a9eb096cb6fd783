/*
 * A fixed asset status as the REST API returns it: id, display order, text, color as an int and a
 * default flag, all required. Only Description is optional.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.FixedAssets
{
    public class FixedAssetStatusDto
    {
        [Required]
        public int Id { get; set; }

        [Required]
        public int Order { get; set; }

        public string Description { get; set; }

        [Required]
        public string Text { get; set; }

        [Required]
        public int Color { get; set; }

        [Required]
        public bool Default { get; set; }
    }
}
