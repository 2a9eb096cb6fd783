/*
 * A whole-number custom field whose optional default is kept as text in the base DefaultValue
 * string.
 */
using System;

using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.CustomFields
{
    public class CustomNumberIntField : CustomField
    {
        public CustomNumberIntField(int? defaultValue, string name, string placeholder, CustomFieldVisibility visibility, User creatorUser, DateTime now,
            Guid? id = null)
            : base(CustomFieldType.NumberInt, name, placeholder, visibility, creatorUser, now, id)
        {
            DefaultIntValue = defaultValue;
        }

        protected CustomNumberIntField()
            : base(CustomFieldType.NumberInt)
        {
        }

        public int? DefaultIntValue
        {
            get
            {
                if (string.IsNullOrEmpty(DefaultValue))
                {
                    return null;
                }

                // Text that does not parse as an int, for example "abc" or a value above
                // int.MaxValue, reads as null instead of throwing.
                return int.TryParse(DefaultValue, out var result) ? result : (int?) null;
            }
            set
            {
                // Null clears the default; 42 is stored as "42".
                var parsedValue = value.HasValue ? value.Value.ToString() : null;
                DefaultValue = parsedValue;
            }
        }
    }
}
