/*
 * Update payload for a date custom field. It fixes Type to Date, and its DefaultValue is a
 * Required preset from the date-default enum.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFields
{
    public sealed class CustomDateFieldUpdateModel : CustomFieldBaseUpdateModel
    {
        public CustomDateFieldUpdateModel() : base(CustomFieldType.Date)
        {
        }

        [Required]
        public CustomDateFieldDefaultValueEnum DefaultValue { get; set; }
    }
}
