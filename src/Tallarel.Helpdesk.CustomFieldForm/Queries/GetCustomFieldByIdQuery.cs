/*
 * Wraps the Guid of one custom field as a query whose result is a CustomFieldBaseGetModel.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.RestModels.Resources.CustomFields;

namespace Tallarel.Helpdesk.CustomFieldForm.Queries
{
    public class GetCustomFieldByIdQuery : IQuery<CustomFieldBaseGetModel>
    {
        public GetCustomFieldByIdQuery(Guid id)
        {
            this.Id = id;
        }

        public Guid Id { get; set; }
    }
}
