/*
 * Describes a date field on a custom field form. The constructor fixes Type to Date, and
 * DefaultValue holds a preset value from the domain date-default enum.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms
{
    public sealed class CustomFieldFormDateFieldItemGetModel : CustomFieldFormFieldItemBaseGetModel
    {
        public CustomFieldFormDateFieldItemGetModel() : base(CustomFieldFormItemTypeEnum.Date)
        {
        }

        [Required]
        public CustomDateFieldDefaultValueEnum DefaultValue { get; set; }
    }
}
