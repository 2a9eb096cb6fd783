/*
 * A folder of fixed asset types, given by a required id and name.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.FixedAssets
{
    public class FixedAssetTypeFolderDto
    {
        [Required]
        public int Id { get; set; }

        [Required]
        public string Name { get; set; }
    }
}
