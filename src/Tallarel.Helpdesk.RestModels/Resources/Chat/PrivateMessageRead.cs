/*
 * A list of users with no [Required] mark, so it may be null.
 */
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.RestModels.Resources.Chat
{
    public class PrivateMessageRead
    {
        public List<User> Users { get; set; }
    }
}
