/*
 * Full REST view of a user, built from UserWithSupervisorDetails by ToRest. It copies the profile
 * and status fields, turns the role into text and nests the supervisor as a SupervisorUserRest.
 * Null input gives null.
 */
using System.Linq;
using Tallarel.BusinessView.DomainModel.DTO.Users;
using Tallarel.BusinessView.Domain.Model.Users;
using Tallarel.BusinessView.Domain.Model.Users.Group.Rest;
using System.ComponentModel.DataAnnotations;
using Tallarel.nVision.Web.DomainCore.CoreModels;

namespace Tallarel.BusinessView.Domain.Model.Users.Rest
{
    public class UserRest : SimpleUser
    {
        [Required]
        public bool Activated { get; set; }
        [Required]
        public bool Deleted { get; set; }
        [Required]
        public string Email { get; set; }
        [Required]
        public string[] Emails { get; set; }
        [Required]
        public bool Enabled { get; set; }
        [Required]
        public bool IsImportedFromActiveDirectory { get; set; }
        public string JobTitle { get; set; }
        public string MobilePhone { get; set; }
        public string PhoneNumber { get; set; }
        /// <summary>
        /// Null when the source user's UserSupervisor is null, because ToRestSupervisorUser returns
        /// null for null input.
        /// </summary>
        public SupervisorUserRest SupervisorUser { get; set; }
        /// <summary>
        /// Holds the name of the UserRoleSt value from ToString, not its numeric value.
        /// </summary>
        public string UserRole { get; set; }
        /// <summary>
        /// Filled from AllowDesktopPreview on the source user.
        /// </summary>
        [Required]
        public bool IsDesktopPreviewAllowed { get; set; }
    }

    public static class UserRestExtensions
    {
        public static UserRest ToRest(this UserWithSupervisorDetails presentable)
        {
            if (presentable == null)
                return null;

            // Emails is built by materializing ListAdditionalEmails into an array. The source's
            // IdUserSupervisor is not copied; only the UserSupervisor object is mapped.
            return new UserRest
            {
                Id = presentable.Id,
                Activated = presentable.Activated,
                Enabled = presentable.Enabled,
                FullName = presentable.FullName,
                Email = presentable.Email,
                Emails = presentable.ListAdditionalEmails().ToArray(),
                UserName = presentable.UserName,
                UserRole = presentable.UserRoleBv.ToString(),
                Deleted = presentable.Deleted,
                JobTitle = presentable.JobTitle,
                PhoneNumber = presentable.PhoneNumber,
                MobilePhone = presentable.MobilePhone,
                ThumbnailPhotoHash = presentable.ThumbnailPhotoHash,
                IsImportedFromActiveDirectory = presentable.IsImportedFromActiveDirectory,
                SupervisorUser = presentable.UserSupervisor.ToRestSupervisorUser(),
                IsDesktopPreviewAllowed = presentable.AllowDesktopPreview
            };
        }
    }
}
