/*
 * Form item for a single-choice field. It fixes Type to Select and carries the option strings plus
 * a nullable int DefaultValue.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms
{
    public sealed class CustomFieldFormSelectFieldItemGetModel : CustomFieldFormFieldItemBaseGetModel
    {
        public CustomFieldFormSelectFieldItemGetModel() : base(CustomFieldFormItemTypeEnum.Select)
        {
        }

        [Required]
        public string[] Values { get; set; }

        [Required]
        public int? DefaultValue { get; set; }
    }
}
