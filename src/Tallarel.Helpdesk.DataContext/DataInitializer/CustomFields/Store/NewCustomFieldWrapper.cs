/*
 * Pairs a newly created custom field with the name it was built from and the ids of every form
 * using it. The constructor records the first form, and the set ignores repeated ids.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.DataContext.DataInitializer.CustomFields.Store
{
    internal class NewCustomFieldWrapper : ICustomField
    {
        public string OriginalName { get; }
        public CustomField Field { get; }
        public HashSet<Guid> CustomFieldFormIds { get; set; } = new HashSet<Guid>();

        internal NewCustomFieldWrapper(Guid customFieldFormId, string originalName, CustomField newCustomField)
        {
            OriginalName = originalName;
            Field = newCustomField;
            CustomFieldFormIds.Add(customFieldFormId);
        }
    }
}
