/*
 * Legacy information block with text Content. It becomes a form item, never a custom field.
 */
namespace Tallarel.Helpdesk.DataContext.DataInitializer.CustomFields.Models
{
    internal class OldCustomInformationField : OldCustomBaseField
    {
        public OldCustomInformationField() : base(OldCustomFieldType.information)
        {
        }

        public string Content { get; set; }
    }
}
