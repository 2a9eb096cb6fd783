/*
 * A free-text custom field whose default is stored as given in the base DefaultValue, with no
 * conversion.
 */
using System;

using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.CustomFields
{
    public class CustomTextField : CustomField
    {
        public CustomTextField(string defaultValue, string name, string placeholder, CustomFieldVisibility visibility, User creatorUser, DateTime now,
            Guid? id = null)
            : base(CustomFieldType.Text, name, placeholder, visibility, creatorUser, now, id)
        {
            DefaultValue = defaultValue;
        }

        protected CustomTextField()
            : base(CustomFieldType.Text)
        {
        }

        public void UpdateDefaultValue(string defaultValue)
        {
            // Changes only the text; the last-update stamp moves only when Update is also called.
            DefaultValue = defaultValue;
        }
    }
}
