/*
 * Update payload for a free-text custom field. Type is fixed to Text, and the string default may
 * be null.
 */
using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFields
{
    public sealed class CustomTextFieldUpdateModel : CustomFieldBaseUpdateModel
    {
        public CustomTextFieldUpdateModel() : base(CustomFieldType.Text)
        {
        }

        public string DefaultValue { get; set; }
    }
}
