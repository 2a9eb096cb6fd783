/*
 * Update payload for a single-choice custom field. Values is Required, while the nullable int
 * DefaultValue has no Required mark.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFields
{
    public sealed class CustomSelectFieldUpdateModel : CustomFieldBaseUpdateModel
    {
        public CustomSelectFieldUpdateModel() : base(CustomFieldType.Select)
        {
        }

        [Required]
        public string[] Values { get; set; }

        public int? DefaultValue { get; set; }
    }
}
