/*
 * Wraps the Guid of one custom field form as a query whose result is a CustomFieldFormGetModel.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms;

namespace Tallarel.Helpdesk.CustomFieldForm.Queries
{
    public class GetCustomFieldFormByIdQuery : IQuery<CustomFieldFormGetModel>
    {
        public GetCustomFieldFormByIdQuery(Guid id)
        {
            this.Id = id;
        }

        public Guid Id { get; set; }
    }
}
