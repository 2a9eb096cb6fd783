/*
 * Form item for a field with several choices. It carries the option strings in Values and an int
 * array as DefaultValue, and fixes Type to MultiSelect.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms
{
    public sealed class CustomFieldFormMultiSelectFieldItemGetModel : CustomFieldFormFieldItemBaseGetModel
    {
        public CustomFieldFormMultiSelectFieldItemGetModel() : base(CustomFieldFormItemTypeEnum.MultiSelect)
        {
        }

        [Required]
        public string[] Values { get; set; }

        [Required]
        public int[] DefaultValue { get; set; }
    }
}
