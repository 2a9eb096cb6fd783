/*
 * Exposes the Entity Framework sets for custom fields, custom field forms and form items through
 * one interface, so code can query and add through IDbSet without a concrete context.
 */
using System.Data.Entity;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.CustomFieldForm.Context
{
    public interface ICustomFieldFormContext
    {
        IDbSet<CustomField> CustomFields { get; }

        IDbSet<DomainModel.CustomFieldForms.CustomFieldForm> CustomFieldForms { get; }

        IDbSet<CustomFieldFormItem> CustomFieldFormItems { get; }
    }
}
