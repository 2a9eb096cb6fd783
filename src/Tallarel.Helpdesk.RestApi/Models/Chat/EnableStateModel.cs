/*
 * Request body that switches a chat mode on or off.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestApi.Models.Chat
{
    internal class EnableStateModel
    {
        [Required]
        public bool IsEnabled { get; set; }

        [Required]
        public ChatMode ChatMode { get; set; }
    }
}
