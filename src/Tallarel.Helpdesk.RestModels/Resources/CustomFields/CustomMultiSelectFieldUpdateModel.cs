/*
 * Update payload for a custom field with several choices. Both Values and the int array
 * DefaultValue carry Required, so null for either fails validation.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFields
{
    public sealed class CustomMultiSelectFieldUpdateModel : CustomFieldBaseUpdateModel
    {
        public CustomMultiSelectFieldUpdateModel() : base(CustomFieldType.MultiSelect)
        {
        }

        [Required]
        public string[] Values { get; set; }

        [Required]
        public int[] DefaultValue { get; set; }
    }
}
