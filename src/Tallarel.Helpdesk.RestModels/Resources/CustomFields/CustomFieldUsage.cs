/*
 * Three int counts returned together: CustomFiledForms, unclosed tickets and closed tickets.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFields
{
    public class CustomFieldUsage
    {
        [Required]
        public int CustomFiledForms { get; set; }

        [Required]
        public int UnclosedTickets { get; set; }

        [Required]
        public int ClosedTickets { get; set; }
    }
}
