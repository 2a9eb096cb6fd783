/*
 * Describes a date-and-time field on a custom field form. The constructor fixes Type to DateTime,
 * and DefaultValue is a preset from the domain date-time default enum.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms
{
    public sealed class CustomFieldFormDateTimeFieldItemGetModel : CustomFieldFormFieldItemBaseGetModel
    {
        public CustomFieldFormDateTimeFieldItemGetModel() : base(CustomFieldFormItemTypeEnum.DateTime)
        {
        }

        [Required]
        public CustomDateTimeFieldDefaultValueEnum DefaultValue { get; set; }
    }
}
