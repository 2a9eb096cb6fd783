/*
 * Flattens UserGroupMembershipDetails into a REST shape. It carries the user's basic fields, the
 * subgroups as SimpleGroup entries and the root-group flag. The group hierarchy tree is not
 * carried over, and null input gives null.
 */
using Tallarel.BusinessView.Domain.Extensions;
using Tallarel.BusinessView.DomainModel.DTO.Users;
using Tallarel.BusinessView.Domain.Model.Users;
using Tallarel.BusinessView.Domain.Model.Users.Group.Rest;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Tallarel.nVision.Web.DomainCore.CoreModels;

namespace Tallarel.BusinessView.Domain.Model.Users.Rest
{
    public class UserGroupMembershipDetailsRest : SimpleUser
    {
        [Required]
        public SimpleGroup[] Groups { get; set; }
        [Required]
        public bool MemberOfRootGroup { get; set; }
    }
    
    public static class UserGroupMembershipDetailsRestExtensions
    {
        public static UserGroupMembershipDetailsRest ToRest(
            this UserGroupMembershipDetails presentable)
        {
            if (presentable == null)
                return null;

            // Groups is never null: a null or empty SubGroups list becomes an empty array. User
            // must be set, since its fields are read without a null check.
            return new UserGroupMembershipDetailsRest
            {
                Id = presentable.User.Id,
                FullName = presentable.User.FullName,
                UserName = presentable.User.UserName,
                Groups = presentable.SubGroups != null && presentable.SubGroups.Any()
                    ? presentable.SubGroups.Select(g => g.ToSimpleRest()).ToArray()
                    : new SimpleGroup[] { },
                MemberOfRootGroup = presentable.MemberOfRootGroup,
                ThumbnailPhotoHash = presentable.User.ThumbnailPhotoHash
            };
        }
    }
}
