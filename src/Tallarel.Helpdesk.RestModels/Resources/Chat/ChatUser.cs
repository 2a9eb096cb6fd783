/*
 * A chat participant's numeric Id, paired with its Status, an enum from the domain chat model.
 */
using Tallarel.HelpDesk.Domain.Model.Chat;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Chat
{
    public class ChatUser
    {
        [Required]
        public int Id { get; set; }

        [Required]
        public Status Status { get; set; }
    }
}
