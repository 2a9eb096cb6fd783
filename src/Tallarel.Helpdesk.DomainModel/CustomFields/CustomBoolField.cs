/*
 * A yes/no custom field whose default is stored in the base DefaultValue string: null means no
 * default, otherwise the text produced by bool.ToString.
 */
using System;

using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.CustomFields
{
    public class CustomBoolField : CustomField
    {
        public CustomBoolField(bool? defaultValue, string name, string placeholder, CustomFieldVisibility visibility, User creatorUser, DateTime now,
            Guid? id = null)
            : base(CustomFieldType.Bool, name, placeholder, visibility, creatorUser, now, id)
        {
            DefaultBoolValue = defaultValue;
        }

        protected CustomBoolField()
            : base(CustomFieldType.Bool)
        {
        }

        public bool? DefaultBoolValue
        {
            get
            {
                if (string.IsNullOrEmpty(DefaultValue))
                {
                    return null;
                }

                // bool.TryParse ignores case, so stored "True" or "true" reads back as true; any
                // other text reads as null.
                return bool.TryParse(DefaultValue, out var result) ? result : (bool?) null;
            }
            set
            {
                // Writes "True" or "False", or null to remove the default.
                var onlyTrueAndFalseOrNull = value.HasValue ? value.Value.ToString() : null;
                DefaultValue = onlyTrueAndFalseOrNull;
            }
        }
    }
}
