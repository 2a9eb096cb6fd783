/*
 * Carries a required list of users; an empty list passes validation, and only null fails.
 */
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Chat
{
    public class GroupMessageRead
    {
        [Required]
        public List<User> Users { get; set; }
    }
}
