using System.ComponentModel.DataAnnotations;
using Tallarel.HelpDesk.Domain.Model.Devices.Rest;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;

namespace Tallarel.Helpdesk.RestModels.FixedAssets
{
    /// <summary>
    /// Fixed asset as the REST API returns it; the owner and the responsible user are null when
    /// the asset has none.
    /// </summary>
    public class FixedAssetDto
    {
        [Required]
        public int Id { get; set; }

        [Required]
        public string Name { get; set; }

        public string SerialNumber { get; set; }

        public string InventoryNumber { get; set; }

        [Required]
        public FixedAssetTypeDto Type { get; set; }

        [Required]
        public FixedAssetStatusDto Status { get; set; }

        public User ResponsibleUser { get; set; }

        public Device OwnerDevice { get; set; }

        public Department OwnerDepartment { get; set; }
    }
}
