/*
 * A date custom field whose default is an enum choice. The choice is stored by name in the base
 * DefaultValue string and read back with case-insensitive parsing.
 */
using System;

using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.CustomFields
{
    public class CustomDateField : CustomField
    {
        public CustomDateField(CustomDateFieldDefaultValueEnum defaultValue, string name, string placeholder, CustomFieldVisibility visibility, User creatorUser, DateTime now,
            Guid? id = null)
            : base(CustomFieldType.Date, name, placeholder, visibility, creatorUser, now, id)
        {
            DefaultDateValue = defaultValue;
        }

        protected CustomDateField()
            : base(CustomFieldType.Date)
        {
        }

        public CustomDateFieldDefaultValueEnum DefaultDateValue
        {
            get
            {
                // Null or empty storage and unparseable text both yield None, so a row holding a
                // bad value shows no default instead of throwing.
                if (string.IsNullOrEmpty(DefaultValue))
                {
                    return CustomDateFieldDefaultValueEnum.None;
                }

                return Enum.TryParse(DefaultValue, true, out CustomDateFieldDefaultValueEnum result) ? result : CustomDateFieldDefaultValueEnum.None;
            }
            set
            {
                // Setting None stores the text "None", not null.
                DefaultValue = value.ToString();
            }
        }
    }
}
