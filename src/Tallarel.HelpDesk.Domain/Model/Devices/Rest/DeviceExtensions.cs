/*
 * Maps a domain device to its REST shape by copying its fields and converting its department with
 * the department mapper.
 */
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;

namespace Tallarel.HelpDesk.Domain.Model.Devices.Rest;

public static class DeviceExtensions
{
    public static Device ToRest(this Helpdesk.DomainModel.DevicesAndDepartments.Device? presentable)
    {
        if (presentable == null)
        {
            return null;
        }

        // The department goes through the null-tolerant department mapper, so a device without a
        // department gets a null Department.
        return new Device
        {
            Id = presentable.Id,
            Name = presentable.Name,
            Department = presentable.Department.ToRest(),
            IsVncEnabled = presentable.IsVncEnabled,
            Deleted = presentable.Deleted
        };
    }
}
