/*
 * Defines the full fixed asset type DTO, which adds a folder to the simple type fields, and the
 * two conversions that build the simple and full forms from a domain type.
 */
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;
using Tallarel.HelpDesk.Domain.Model.Devices.Rest;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.FixedAssets
{
    public class FixedAssetTypeDto : FixedAssetTypeSimpleDto
    {
        [Required]
        public FixedAssetTypeFolderDto Folder { get; set; }
    }

    public static class FixedAssetTypeDtoExtensions
    {
        /// <summary>
        /// Builds the simple form without a folder. A null type gives null, and the domain Buildin
        /// flag is exposed as Builtin.
        /// </summary>
        public static FixedAssetTypeSimpleDto ToSimpleDto(this FixedAssetType type)
        {
            if (type == null)
                return null;
            return new FixedAssetTypeSimpleDto()
            {
                Id = type.Id,
                Name = type.Name,
                Category = type.Category,
                Builtin = type.Buildin
            };
        }
        /// <summary>
        /// The full form also converts the folder through the folder ToSimpleDto, leaving Folder
        /// null when the type has none. A null type gives null.
        /// </summary>
        public static FixedAssetTypeDto ToDto(this FixedAssetType type)
        {
            
            if (type == null)
                return null;
            
            return new FixedAssetTypeDto()
            {
                Id = type.Id,
                Name = type.Name,
                Category = type.Category,
                Builtin = type.Buildin,
                Folder = type.Folder?.ToSimpleDto()
            };
        }
    }
}
