/*
 * A trimmed user view with Id, names and photo hash, plus an extension that builds it from a User.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.BusinessView.DomainModel.Users;

namespace Tallarel.BusinessView.DomainModel.DTO.Users
{
    public class SimpleUser
    {
        [Required]
        public string FullName { get; set; }
        [Required]
        public int Id { get; set; }
        [Required]
        public string UserName { get; set; }
        public string ThumbnailPhotoHash { get; set; }
    }

    public static class SimpleUserExtensions
    {
        public static SimpleUser ToSimpleRest(this User presentable)
        {
            // A null User gives null rather than throwing, so callers can map optional user
            // references directly.
            if (presentable is null) return null;

            return new SimpleUser
            {
                Id = presentable.Id,
                FullName = presentable.FullName,
                UserName = presentable.UserName,
                ThumbnailPhotoHash = presentable.ThumbnailPhotoHash
            };
        }
    }
}
