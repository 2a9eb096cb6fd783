/*
 * Describes a form item that only shows text content. It derives straight from the item base, so
 * it carries no custom field id, required flag or visibility.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms
{
    public sealed class CustomFieldFormInformationItemGetModel : CustomFieldFormItemBaseGetModel
    {
        public CustomFieldFormInformationItemGetModel() : base(CustomFieldFormItemTypeEnum.Information)
        {
        }

        public string Name { get; set; }

        [Required]
        public string Content { get; set; }
    }
}
