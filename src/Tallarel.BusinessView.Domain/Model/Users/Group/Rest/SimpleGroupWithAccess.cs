/*
 * REST group reference with id and name plus a required user-access flag.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.Domain.Model.Users.Group.Rest
{
    public class SimpleGroupWithAccess : SimpleGroup
    {
        [Required]
        public bool HasUserAccess { get; set; }
    }
}
