/*
 * Describes one email to send: content, subject and an array of receiver descriptors, each marked
 * [Required] so model validation rejects a null value.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources
{
    public class EmailData
    {
        [Required]
        public string Content { get; set; }

        [Required]
        public BaseEmailNotificationArgument[] Receivers { get; set; }

        [Required]
        public string Subject { get; set; }
    }
}
