/*
 * Legacy date field. The factory maps only a DefaultValue of "today" to a default.
 */
namespace Tallarel.Helpdesk.DataContext.DataInitializer.CustomFields.Models
{
    internal class OldCustomDateField : OldCustomBaseEditField
    {
        public OldCustomDateField() : base(OldCustomFieldType.date)
        {
        }

        public string DefaultValue { get; set; }
    }
}
