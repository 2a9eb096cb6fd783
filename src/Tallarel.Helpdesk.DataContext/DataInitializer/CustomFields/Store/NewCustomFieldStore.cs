/*
 * Holds newly created custom fields with the old name each came from. Code holding an old field
 * can then find its new counterpart and record which form uses it, so Add must run for the new
 * fields before any lookup. A separate counter tracks how many fields were added per name.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.DataContext.DataInitializer.CustomFields.Models;
using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.DataContext.DataInitializer.CustomFields.Store
{
    internal class NewCustomFieldStore
    {
        private HashSet<ICustomField> _newCustomFields = new(new CustomFieldComparer());
        /// <summary>
        /// Counts additions per trimmed, lowercased name, so " Priority" and "priority" give 2;
        /// CountCustomFields returns 0 for blank or unseen names.
        /// </summary>
        private Dictionary<string, int> _customFieldNames = new();

        internal void Add(Guid customFieldFormId, string originalName, CustomField newCustomField)
        {
            _newCustomFields.Add(new NewCustomFieldWrapper(customFieldFormId, originalName, newCustomField));

            var nameKey = originalName.Trim().ToLowerInvariant();
            if (_customFieldNames.ContainsKey(nameKey))
            {
                _customFieldNames[nameKey]++;
            }
            else
            {
                _customFieldNames[nameKey] = 1;
            }
        }

        internal CustomField FindCustomFieldAndConnectForm(OldCustomBaseField oldCustomField, Guid customFieldFormId)
        {
            if (oldCustomField.Type == OldCustomFieldType.information)
            {
                // Unsupported custom field type, thus we haven't created one
                return null;
            }

            // TryGetValue returns the stored wrapper that CustomFieldComparer equates with the old
            // field; the form id is appended, so repeated lookups gather every form that uses it.
            if (_newCustomFields.TryGetValue(oldCustomField, out var newFieldFound))
            {
                if (newFieldFound is NewCustomFieldWrapper fieldWrapper)
                {
                    fieldWrapper.CustomFieldFormIds.Add(customFieldFormId);
                    return fieldWrapper.Field;
                }
            }

            return null;
        }

        internal int CountCustomFields(string originalName)
        {
            if (string.IsNullOrWhiteSpace(originalName))
            {
                return 0;
            }

            if (!_customFieldNames.TryGetValue(originalName.Trim().ToLowerInvariant(), out var value))
            {
                return 0;
            }

            return value;
        }
    }
}
