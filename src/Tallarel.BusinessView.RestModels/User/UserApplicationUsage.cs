/*
 * One user's usage of an item: a required integer Duration and an unannotated SimpleUser.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.BusinessView.DomainModel.DTO.Users;

namespace Tallarel.BusinessView.RestModels.User
{
    public class UserApplicationUsage
    {
        [Required]
        public int Duration { get; set; }
        public SimpleUser User { get; set; }
    }
}
