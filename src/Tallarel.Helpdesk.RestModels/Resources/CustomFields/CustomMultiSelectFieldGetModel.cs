/*
 * Read model of a custom field with several choices. It fixes Type to MultiSelect and carries the
 * option strings and an int array default.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFields
{
    public sealed class CustomMultiSelectFieldGetModel : CustomFieldBaseGetModel
    {
        public CustomMultiSelectFieldGetModel() : base(CustomFieldType.MultiSelect)
        {
        }

        [Required]
        public string[] Values { get; set; }

        [Required]
        public int[] DefaultValue { get; set; }
    }
}
