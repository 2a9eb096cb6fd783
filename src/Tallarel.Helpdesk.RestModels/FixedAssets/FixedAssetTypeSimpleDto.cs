/*
 * A fixed asset type in brief: id, name, category and whether it is built in. All four are marked
 * Required.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;

namespace Tallarel.Helpdesk.RestModels.FixedAssets
{
    public class FixedAssetTypeSimpleDto
    {
        [Required]
        public int Id { get; set; }

        [Required]
        public string Name { get; set; }

        [Required]
        public FixedAssetTypeCategory Category { get; set; }

        [Required]
        public bool Builtin { get; set; }
    }
}
