/*
 * Adds supervisor details to the basic user view and maps a UserWithSupervisorDetails into it,
 * returning null for null input.
 */
using Tallarel.BusinessView.DomainModel.DTO.Users;
using Tallarel.BusinessView.Domain.Model.Users;

namespace Tallarel.BusinessView.Domain.Model.Users.Rest
{
    public class SimpleUserWithSupervisorDetails : SimpleUser
    {
        public SupervisorUserRest SupervisorUser { get; set; }
    }
    
    
    public static class SimpleUserWithSupervisorDetailsExtensions
    {
        public static SimpleUserWithSupervisorDetails ToRestWithSupervisor(
            this UserWithSupervisorDetails presentable)
        {
            if (presentable == null)
                return null;

            // ToRestSupervisorUser returns null for a null User, so a user with no UserSupervisor
            // maps with SupervisorUser null.
            return new SimpleUserWithSupervisorDetails
            {
                Id = presentable.Id,
                FullName = presentable.FullName,
                UserName = presentable.UserName,
                SupervisorUser = presentable.UserSupervisor.ToRestSupervisorUser(),
                ThumbnailPhotoHash = presentable.ThumbnailPhotoHash
            };
        }
    }
}
