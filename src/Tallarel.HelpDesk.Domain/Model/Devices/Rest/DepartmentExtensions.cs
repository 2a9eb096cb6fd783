/*
 * Maps a domain department to its REST shape by copying id, name and deleted flag.
 */
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;

namespace Tallarel.HelpDesk.Domain.Model.Devices.Rest;

public static class DepartmentExtensions
{
    public static Department ToRest(this Helpdesk.DomainModel.DevicesAndDepartments.Department? presentable)
    {
        // A null department maps to null, not to an empty object, so callers can pass an absent
        // department straight through.
        if (presentable == null)
        {
            return null;
        }

        return new Department
        {
            Id = presentable.Id,
            Name = presentable.Name,
            Deleted = presentable.Deleted
        };
    }
}
