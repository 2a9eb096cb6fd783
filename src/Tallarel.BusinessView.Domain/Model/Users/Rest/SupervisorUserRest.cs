/*
 * Supervisor view of a user, made of the basic user fields plus a productivity access flag, mapped
 * from a User. Null input gives null.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.BusinessView.DomainModel.DTO.Users;
using Tallarel.BusinessView.DomainModel.Users;

namespace Tallarel.BusinessView.Domain.Model.Users.Rest
{
    public class SupervisorUserRest : SimpleUser
    {
        
        [Required]
        public bool HasAccessToProductivity { get; set; }
    }
    
    
    public static class SupervisorUserExtensions
    {
        public static SupervisorUserRest ToRestSupervisorUser(
            this User presentable)
        {
            if (presentable == null)
                return null;

            // HasAccessToProductivity is the inverse of AccessDeniedToOthersUsers: a user with
            // AccessDeniedToOthersUsers true maps to false.
            return new SupervisorUserRest
            {
                Id = presentable.Id,
                FullName = presentable.FullName,
                UserName = presentable.UserName,
                HasAccessToProductivity = !presentable.AccessDeniedToOthersUsers,
                ThumbnailPhotoHash = presentable.ThumbnailPhotoHash
            };
        }
    }
}
