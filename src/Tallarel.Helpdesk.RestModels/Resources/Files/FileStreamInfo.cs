/*
 * Describes a file being sent: its name, Guid id and token, the sending User, its size and a State
 * string, all marked [Required] for model validation.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;

namespace Tallarel.Helpdesk.RestModels.Resources.Files
{
    public class FileStreamInfo
    {
        [Required]
        public string File { get; set; }

        [Required]
        public Guid Id { get; set; }

        [Required]
        public User Sender { get; set; }

        [Required]
        public long Size { get; set; }

        [Required]
        public string State { get; set; }

        [Required]
        public Guid Token { get; set; }
    }
}
