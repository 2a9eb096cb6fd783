/*
 * Wraps collection parameters as a query that yields a paginated list of CustomFieldFormGetModel.
 * The parameters are typed by the custom field form specification and ordering types. The
 * constructor stores them as given with no checks, so Param can be null.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Helpdesk.CustomFieldForm.Filters.CustomFieldForms;
using Tallarel.Helpdesk.CustomFieldForm.Ordering.CustomFieldForms;
using Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms;

namespace Tallarel.Helpdesk.CustomFieldForm.Queries
{
    public class GetCustomFieldFormsQuery : IQuery<PaginationResult<CustomFieldFormGetModel>>
    {
        public GetCustomFieldFormsQuery(GetCollectionQueryParams<CustomFieldFormSpecification, CustomFieldFormOrdering> param)
        {
            Param = param;
        }

        public GetCollectionQueryParams<CustomFieldFormSpecification, CustomFieldFormOrdering> Param { get; set; }
    }
}
