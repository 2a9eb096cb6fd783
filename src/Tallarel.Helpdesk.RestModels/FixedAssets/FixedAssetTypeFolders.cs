/*
 * Defines a folder DTO that also lists its fixed asset types, and converts a domain folder into
 * the plain folder DTO.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;
using Newtonsoft.Json;

namespace Tallarel.Helpdesk.RestModels.FixedAssets
{
    public class FixedAssetTypeFolderWithItemsDto : FixedAssetTypeFolderDto
    {
        [Required]
        public FixedAssetTypeSimpleDto[] Items { get; set; }
    }
    
    public static class FixedAssetTypeFolderDtoExtensions
    {
        /// <summary>
        /// Copies only Id and Name, so the result never carries items. A null folder gives null.
        /// </summary>
        public static FixedAssetTypeFolderDto ToSimpleDto(this FixedAssetTypeFolder type)
        {
            if (type == null)
                return null;
            return new FixedAssetTypeFolderDto()
            {
                Id = type.Id,
                Name = type.Name
            };
        }
    }
}
