/*
 * Ties a time-unit productivity record to a user id that is marked required for validation.
 */
namespace Tallarel.BusinessView.DomainModel.Productivity
{
    using System.ComponentModel.DataAnnotations;

    public class UserProductivityInTimeUnit
        : ProductivityInTimeUnit
    {
        [Required]
        public int UserId { get; set; }
    }
}
