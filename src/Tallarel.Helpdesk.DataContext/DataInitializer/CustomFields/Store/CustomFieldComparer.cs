/*
 * Lets a hash set match a field in the old custom field format with a newly created field. Only an
 * old field and a new wrapper can be equal. Their names must match ignoring case and surrounding
 * spaces, their types must correspond, and their default values and select options must agree.
 * Hash codes come from the same trimmed, lowercased name, so a matching pair lands in the same
 * bucket.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DataContext.DataInitializer.CustomFields.Models;
using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.DataContext.DataInitializer.CustomFields.Store
{
    internal class CustomFieldComparer : IEqualityComparer<ICustomField>
    {
        /// <summary>
        /// Either argument order is accepted. Two old fields or two new wrappers are never equal,
        /// so a set keeps every new wrapper even when names repeat.
        /// </summary>
        public bool Equals(ICustomField x, ICustomField y)
        {
            if (x is OldCustomBaseField oldField && y is NewCustomFieldWrapper newFieldWrapper1)
            {
                return CompareFields(oldField, newFieldWrapper1);
            }

            if (x is NewCustomFieldWrapper newFieldWrapper2 && y is OldCustomBaseField oldField2)
            {
                return CompareFields(oldField2, newFieldWrapper2);
            }

            return false;
        }

        /// <summary>
        /// Dont care about hash code.
        /// Just want to use hash set to ensure that old and new fields are not stored duplicately.
        /// </summary>
        public int GetHashCode(ICustomField obj)
        {
            if (obj is NewCustomFieldWrapper newFieldWrapper)
            {
                // " Priority" and "priority" hash alike, matching the name test in CompareFields;
                // a null name hashes consistently too.
                return HashCode.Combine(newFieldWrapper.OriginalName?.Trim().ToLowerInvariant());
            }

            if (obj is OldCustomBaseField oldField)
            {
                return HashCode.Combine(oldField.Name?.Trim().ToLowerInvariant());
            }

            // Any other implementation falls back to its own hash and can never compare equal
            // here.
            return obj.GetHashCode();
        }

        /// <summary>
        /// Runs a chain of checks, and the first failing check returns false.
        /// </summary>
        private static bool CompareFields(OldCustomBaseField oldCustomField, NewCustomFieldWrapper newCustomFieldWrapper)
        {
            // A wrapper without a Field, or an old field with a blank name, cannot be matched.
            if (oldCustomField == null || newCustomFieldWrapper?.Field == null)
            {
                return false;
            }

            // Basic values must be set
            if (string.IsNullOrWhiteSpace(oldCustomField.Name))
            {
                return false;
            }

            var newCustomField = newCustomFieldWrapper.Field;

            if (!oldCustomField.Name.Trim().Equals(newCustomFieldWrapper.OriginalName.Trim(), StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // Old information fields have no new equivalent, so they never match.
            if (oldCustomField.Type == OldCustomFieldType.information)
            {
                // Unsupported type
                return false;
            }

            if (oldCustomField.Type == OldCustomFieldType.text && newCustomField.Type != CustomFieldType.Text)
            {
                return false;
            }

            if (oldCustomField.Type == OldCustomFieldType.date &&
                newCustomField.Type != CustomFieldType.Date)
            {
                return false;
            }

            // An old select may correspond to either select type; the Option check below narrows
            // this.
            if (oldCustomField.Type == OldCustomFieldType.select &&
                newCustomField.Type != CustomFieldType.Select &&
                newCustomField.Type != CustomFieldType.MultiSelect)
            {
                return false;
            }

            if (oldCustomField is OldCustomTextField oldText)
            {
                // Default values compare case-insensitively, with null treated as empty, so null
                // matches "".
                if ((oldText.DefaultValue ?? "").ToLower() != (newCustomField.DefaultValue ?? "").ToLower())
                {
                    return false;
                }
            }

            if (oldCustomField is OldCustomDateField oldDate)
            {
                if ((oldDate.DefaultValue ?? "").ToLower() != (newCustomField.DefaultValue ?? "").ToLower())
                {
                    return false;
                }
            }

            if (oldCustomField is OldCustomSelectField oldSelect)
            {
                // Only the option "multiple" maps to a multi-select; any other option, including
                // null, must map to a single select.
                if (oldSelect.Option == "multiple")
                {
                    if (newCustomField.Type != CustomFieldType.MultiSelect)
                    {
                        return false;
                    }

                    if (newCustomField is not CustomMultiSelectField newMulti)
                    {
                        return false;
                    }

                    // Values are compared after sorting, so ["b","a"] matches ["a","b"], while
                    // duplicates still count; a null list counts as empty.
                    if (!(oldSelect.Values ?? Enumerable.Empty<string>()).OrderBy(x => x).SequenceEqual((newMulti.SelectionItemsList ?? Enumerable.Empty<string>()).OrderBy(x => x)))
                    {
                        return false;
                    }

                    // The default indexes are also compared after sorting, so [3,1] matches [1,3].
                    if (!(oldSelect.DefaultValue ?? Enumerable.Empty<int>()).OrderBy(x => x).SequenceEqual((newMulti.DefaultIndexes ?? Enumerable.Empty<int>()).OrderBy(x => x)))
                    {
                        return false;
                    }
                }
                else
                {
                    if (newCustomField.Type != CustomFieldType.Select)
                    {
                        return false;
                    }

                    if (newCustomField is not CustomSelectField newSingle)
                    {
                        return false;
                    }

                    if (!(oldSelect.Values ?? Enumerable.Empty<string>()).OrderBy(x => x).SequenceEqual((newSingle.SelectionItemsList ?? Enumerable.Empty<string>()).OrderBy(x => x)))
                    {
                        return false;
                    }

                    // A single select compares only the first old default index. For example,
                    // [2,5] becomes 2, and a null or empty list becomes null, which matches a null
                    // DefaultIntValue.
                    if ((oldSelect.DefaultValue?.Cast<int?>().FirstOrDefault() ?? null) != (newSingle.DefaultIntValue ?? null))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
