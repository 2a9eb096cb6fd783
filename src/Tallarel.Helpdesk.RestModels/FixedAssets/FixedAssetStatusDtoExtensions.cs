/*
 * Copies a fixed asset status field by field into its DTO, including Order, Color and the Default
 * flag.
 */
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;
using Tallarel.HelpDesk.Domain.Model.Devices.Rest;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;

namespace Tallarel.Helpdesk.RestModels.FixedAssets
{
    public static class FixedAssetStatusDtoExtensions
    {
        public static FixedAssetStatusDto ToDto(this FixedAssetStatus status)
        {
            // A null status gives null, so a missing status stays missing in the DTO instead of
            // throwing.
            if (status == null)
                return null;
            return new FixedAssetStatusDto()
            {
                Id = status.Id,
                Order = status.Order,
                Description = status.Description,
                Text = status.Text,
                Color = status.Color,
                Default = status.Default
            };
        }
    }
    
}
