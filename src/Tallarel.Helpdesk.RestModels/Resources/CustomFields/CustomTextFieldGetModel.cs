/*
 * Read model of a free-text custom field, fixing Type to Text and adding a string default value.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFields
{
    public sealed class CustomTextFieldGetModel : CustomFieldBaseGetModel
    {
        public CustomTextFieldGetModel() : base(CustomFieldType.Text)
        {
        }

        [Required]
        public string DefaultValue { get; set; }
    }
}
