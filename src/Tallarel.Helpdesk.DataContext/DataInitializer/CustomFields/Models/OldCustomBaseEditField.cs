/*
 * Base for legacy fields a user fills in, adding the placeholder text and the required flag that
 * form items copy.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.DataContext.DataInitializer.CustomFields.Models
{
    internal abstract class OldCustomBaseEditField : OldCustomBaseField
    {
        protected OldCustomBaseEditField(OldCustomFieldType type) : base(type)
        {
        }

        public string Placeholder { get; set; }

        [Required]
        public bool Required { get; set; }
    }
}
