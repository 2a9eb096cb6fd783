/*
 * Lists custom field forms one page at a time. The query's optional parameters supply a filter
 * specification, an ordering, an offset and a limit. The repository builds a query from the first
 * two, PaginationResult pages it asynchronously with the last two, and the presenter then turns
 * each domain form on the page into its REST model.
 */
using System.Data.Entity;
using System.Threading.Tasks;
using Tallarel.Core.App;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.CustomFieldForm.Filters.CustomFieldForms;
using Tallarel.Helpdesk.CustomFieldForm.Ordering.CustomFieldForms;
using Tallarel.Helpdesk.CustomFieldForm.Queries;
using Tallarel.Helpdesk.CustomFieldForm.Repository;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms;
using Tallarel.HelpDesk.CQHandle.Query.CustomFieldForms;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.Core.Domain.Model.Rest;

namespace Tallarel.HelpDesk.CQHandle.Query.CustomFieldForms
{
    public sealed class GetCustomFieldFormsQueryHandler : BaseHandler, IQueryHandler<GetCustomFieldFormsQuery, PaginationResult<CustomFieldFormGetModel>>
    {
        readonly ICustomFieldFormRepository _customFieldFormRepository;
        readonly IPresenter<CustomFieldForm, CustomFieldFormGetModel> _presenter;
        public GetCustomFieldFormsQueryHandler(IPresenter<CustomFieldForm, CustomFieldFormGetModel> presenter,
                                              ICustomFieldFormRepository customFieldFormRepository)
        {
            _presenter = presenter;
            _customFieldFormRepository = customFieldFormRepository;
        }
        public async Task<PaginationResult<CustomFieldFormGetModel>> HandleQuery(GetCustomFieldFormsQuery query)
        {
            // A query without Param gets a fresh default parameter object, so the lines below can
            // read Offset and Limit without a null check.
            var param = query.Param ?? new GetCollectionQueryParams<CustomFieldFormSpecification, CustomFieldFormOrdering>();
            return (await PaginationResult<Helpdesk.DomainModel.CustomFieldForms.CustomFieldForm>.CreateAsync(
                _customFieldFormRepository.Get(param.Filter?.AsEnumerableFilters(), param.Order?.AsOrder()),
                param.Offset,
                param.Limit)).Cast(x => _presenter.Present(x));
        }
    }
}
