/*
 * Legacy free-text field whose DefaultValue passes unchanged to the new text field.
 */
namespace Tallarel.Helpdesk.DataContext.DataInitializer.CustomFields.Models
{
    internal class OldCustomTextField : OldCustomBaseEditField
    {
        public OldCustomTextField() : base(OldCustomFieldType.text)
        {
        }

        public string DefaultValue { get; set; }
    }
}
