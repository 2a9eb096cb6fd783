/*
 * Query for a page of custom field get models; it carries collection parameters typed with
 * CustomFieldSpecification for filtering and CustomFieldOrdering for sorting, and its result type
 * is a PaginationResult.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Helpdesk.CustomFieldForm.Filters.CustomFields;
using Tallarel.Helpdesk.CustomFieldForm.Ordering.CustomFields;
using Tallarel.Helpdesk.RestModels.Resources.CustomFields;

namespace Tallarel.Helpdesk.CustomFieldForm.Queries
{
    public class GetCustomFieldsQuery : IQuery<PaginationResult<CustomFieldBaseGetModel>>
    {
        public GetCustomFieldsQuery(GetCollectionQueryParams<CustomFieldSpecification, CustomFieldOrdering> param)
        {
            Param = param;
        }

        public GetCollectionQueryParams<CustomFieldSpecification, CustomFieldOrdering> Param { get; set; }
    }
}
