/*
 * Update payload for a whole-number custom field. Type is fixed to NumberInt, and the int default
 * may be null.
 */
using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFields
{
    public sealed class CustomNumberIntFieldUpdateModel : CustomFieldBaseUpdateModel
    {
        public CustomNumberIntFieldUpdateModel() : base(CustomFieldType.NumberInt)
        {
        }

        public int? DefaultValue { get; set; }
    }
}
