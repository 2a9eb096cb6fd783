/*
 * Legacy select field. Option "multiple" chooses a multi-select, Values holds the choices, and
 * DefaultValue holds default entries as integers.
 */
namespace Tallarel.Helpdesk.DataContext.DataInitializer.CustomFields.Models
{
    internal class OldCustomSelectField : OldCustomBaseEditField
    {
        public OldCustomSelectField() : base(OldCustomFieldType.select)
        {
        }

        public string Option { get; set; }
        public string[] Values { get; set; }
        public int[] DefaultValue { get; set; }
    }
}
