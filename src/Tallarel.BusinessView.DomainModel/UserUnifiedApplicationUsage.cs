/*
 * Pairs a user, marked required, with a nullable integer duration of usage.
 */
namespace Tallarel.BusinessView.DomainModel
{
    using System.ComponentModel.DataAnnotations;
    using Tallarel.BusinessView.DomainModel.Users;

    public class UserUnifiedApplicationUsage
    {
        public int? Duration { get; set; }
        
        [Required]
        public User User { get; set; }
    }
}
