/*
 * Update payload for a boolean custom field. Type is fixed to Bool, and DefaultValue may be null
 * because it has no Required mark.
 */
using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFields
{
    public sealed class CustomBoolFieldUpdateModel : CustomFieldBaseUpdateModel
    {
        public CustomBoolFieldUpdateModel() : base(CustomFieldType.Bool)
        {
        }

        public bool? DefaultValue { get; set; }
    }
}
