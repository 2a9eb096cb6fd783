/*
 * Builds a new domain custom field from a legacy field definition. Create rejects blank names,
 * computes a name suffix, and dispatches on the legacy type to a private overload for text, select
 * or date. Each overload trims the name and placeholder, appends the suffix, and makes the field
 * public with the given creator and date. It also keeps the raw legacy name in LegacyName. Any
 * other type, information included, yields null.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.DataContext.DataInitializer.CustomFields.Models;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DataContext.DataInitializer.CustomFields
{
    internal static class CustomFieldFactory
    {
        internal static CustomField Create(
            OldCustomBaseField oldCustomField,
            int countCustomFieldsWithName,
            User creatorUser,
            DateTime creationDate
        )
        {
            // A null, empty or whitespace-only name produces no field, before the type is looked
            // at.
            if (string.IsNullOrWhiteSpace(oldCustomField.Name))
                return null;

            // countCustomFieldsWithName is how many fields already carry this name. 0 gives no
            // suffix, while 2 gives " (3)", so the new field is named as the third of that name.
            string suffixName = countCustomFieldsWithName > 0 ? $" ({countCustomFieldsWithName + 1})" : string.Empty;
            // The casts rely on each legacy subclass fixing Type in its constructor, so the type
            // value matches the runtime class.
            switch (oldCustomField.Type)
            {
                case OldCustomFieldType.text:
                    return Create((OldCustomTextField) oldCustomField, suffixName, creatorUser, creationDate);
                case OldCustomFieldType.select:
                    return Create((OldCustomSelectField)oldCustomField, suffixName, creatorUser, creationDate);
                case OldCustomFieldType.date:
                    return Create((OldCustomDateField) oldCustomField, suffixName, creatorUser, creationDate);
                default:
                    return null;
            }
        }

        private static CustomField Create(OldCustomTextField oldCustomField, string suffixName, User creatorUser, DateTime creationDate)
        {
            var customField = new CustomTextField(oldCustomField.DefaultValue,
                oldCustomField.Name.Trim() + suffixName,
                oldCustomField.Placeholder?.Trim(),
                CustomFieldVisibility.Public, creatorUser, creationDate);
            customField.LegacyName = oldCustomField.Name;
            return customField;
        }

        private static CustomField Create(OldCustomDateField oldCustomField, string suffixName, User creatorUser, DateTime creationDate)
        {
            // Only the exact, case-sensitive string "today" maps to Today. Null or any other value
            // maps to None.
            var customField = new CustomDateField(oldCustomField.DefaultValue == "today" ? CustomDateFieldDefaultValueEnum.Today : CustomDateFieldDefaultValueEnum.None,
                oldCustomField.Name.Trim() + suffixName,
                oldCustomField.Placeholder?.Trim(),
                CustomFieldVisibility.Public, creatorUser, creationDate);
            customField.LegacyName = oldCustomField.Name;
            return customField;
        }

        private static CustomField Create(OldCustomSelectField oldCustomField, string suffixName, User creatorUser, DateTime creationDate)
        {
            // Option "multiple" makes a multi-select that keeps the whole default array. Any other
            // value, including null, makes a single select.
            if (oldCustomField.Option == "multiple")
            {
                var customField = new CustomMultiSelectField(oldCustomField.Values,
                    oldCustomField.DefaultValue,
                    oldCustomField.Name.Trim() + suffixName,
                    oldCustomField.Placeholder?.Trim(),
                    CustomFieldVisibility.Public, creatorUser, creationDate);
                customField.LegacyName = oldCustomField.Name;
                return customField;
            }
            else
            {
                var customField = new CustomSelectField(oldCustomField.Values,
                   oldCustomField.DefaultValue?.Cast<int?>().FirstOrDefault(),
                   oldCustomField.Name.Trim() + suffixName,
                   oldCustomField.Placeholder?.Trim(),
                   CustomFieldVisibility.Public, creatorUser, creationDate);
                customField.LegacyName = oldCustomField.Name;
                return customField;
            }
        }
    }
}
