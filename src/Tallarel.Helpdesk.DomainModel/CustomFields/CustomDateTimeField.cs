/*
 * A date-and-time custom field whose default is one of the CustomDateTimeFieldDefaultValueEnum
 * members, kept as the member's name in the base DefaultValue string.
 */
using System;

using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.CustomFields
{
    public class CustomDateTimeField : CustomField
    {
        public CustomDateTimeField(CustomDateTimeFieldDefaultValueEnum defaultValue, string name, string placeholder, CustomFieldVisibility visibility, User creatorUser, DateTime now,
            Guid? id = null)
            : base(CustomFieldType.DateTime, name, placeholder, visibility, creatorUser, now, id)
        {
            DefaultDateTimeValue = defaultValue;
        }

        protected CustomDateTimeField()
            : base(CustomFieldType.DateTime)
        {
        }

        public CustomDateTimeFieldDefaultValueEnum DefaultDateTimeValue
        {
            get
            {
                if (string.IsNullOrEmpty(DefaultValue))
                {
                    return CustomDateTimeFieldDefaultValueEnum.None;
                }

                // Parsing ignores case, so "none" and "None" are the same; text matching no member
                // falls back to None rather than throwing.
                return Enum.TryParse(DefaultValue, true, out CustomDateTimeFieldDefaultValueEnum result) ? result : CustomDateTimeFieldDefaultValueEnum.None;
            }
            set
            {
                // Every value, None included, is written as its name, so DefaultValue is not null
                // after this setter runs.
                DefaultValue = value.ToString();
            }
        }
    }
}
