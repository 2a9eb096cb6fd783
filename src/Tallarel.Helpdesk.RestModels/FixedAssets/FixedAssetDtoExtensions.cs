/*
 * Maps a fixed asset domain object to its DTO. Type and status go through the sibling ToDto
 * extensions, and the responsible user, owner host and owner department go through ToRest.
 */
using System;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;
using Tallarel.HelpDesk.Domain.Model.Devices.Rest;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;

namespace Tallarel.Helpdesk.RestModels.FixedAssets
{
    public static class FixedAssetDtoExtensions
    {
        public static FixedAssetDto ToDto(this FixedAsset presentable)
        {
            // A null asset gives null.
            if (presentable == null)
                return null;

            var type = presentable.Type.ToDto();


            // Each related object is converted only when its id is non-null. With a null id the
            // DTO field is null and the navigation property is never read.
            return new FixedAssetDto()
            {
                Id = presentable.Id,
                Name = presentable.Name,
                SerialNumber = presentable.SerialNumber,
                InventoryNumber = presentable.InventoryNumber,
                Type = type,
                ResponsibleUser = presentable.ResponsibleUserId != null ? presentable.ResponsibleUser.ToRest() : null,
                OwnerDevice = presentable.OwnerHostId != null ? presentable.OwnerHost.ToRest() : null,
                OwnerDepartment = presentable.OwnerDepartmentId != null
                    ? presentable.OwnerDepartment.ToRest()
                    : null,
                Status = presentable.Status.ToDto(),
            };
        }
    }
}
