/*
 * Update payload for a date-and-time custom field. It fixes Type to DateTime and requires a preset
 * default from the domain date-time default enum.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFields
{
    public sealed class CustomDateTimeFieldUpdateModel : CustomFieldBaseUpdateModel
    {
        public CustomDateTimeFieldUpdateModel() : base(CustomFieldType.DateTime)
        {
        }

        [Required]
        public CustomDateTimeFieldDefaultValueEnum DefaultValue { get; set; }
    }
}
