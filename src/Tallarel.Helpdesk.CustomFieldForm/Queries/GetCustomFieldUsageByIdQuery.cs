/*
 * Query asking for the CustomFieldUsage result of one custom field, identified by the Guid given
 * to the constructor.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.RestModels.Resources.CustomFields;

namespace Tallarel.Helpdesk.CustomFieldForm.Queries
{
    public class GetCustomFieldUsageByIdQuery : IQuery<CustomFieldUsage>
    {
        public GetCustomFieldUsageByIdQuery(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; set; }
    }
}
