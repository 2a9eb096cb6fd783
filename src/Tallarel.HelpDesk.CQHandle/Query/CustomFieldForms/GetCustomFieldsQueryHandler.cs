/*
 * Answers a paged query for custom fields. Filters from the query's specification are combined
 * with an OnlyPublicFilter for callers that lack the Agent/Admin role. The repository's filtered
 * and ordered result is paged by offset and limit, and each item on the page is then turned into a
 * CustomFieldBaseGetModel by the presenter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.Core.App;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.CustomFieldForm.Filters.CustomFields;
using Tallarel.Helpdesk.CustomFieldForm.Ordering.CustomFields;
using Tallarel.Helpdesk.CustomFieldForm.Queries;
using Tallarel.Helpdesk.CustomFieldForm.Repository;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.RestModels.Resources.CustomFields;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.HelpDesk.CQHandle.Query.CustomFieldForms
{
    public sealed class GetCustomFieldsQueryHandler			        : BaseHandler,
                                                                      IQueryHandler<GetCustomFieldsQuery, PaginationResult<CustomFieldBaseGetModel>>
    {
        private readonly IOriginContext                               _origin;
        private readonly ICustomFieldRepository                       _customFieldRepository;
        /// <summary>
        /// The presenter maps each CustomField entity to the model returned to the caller.
        /// </summary>
        private readonly IPresenter<CustomField, CustomFieldBaseGetModel>       _presenter;

        public GetCustomFieldsQueryHandler(IPresenter<CustomField, CustomFieldBaseGetModel> presenter, ICustomFieldRepository customFieldRepository, IOriginContext origin)
        {
            _presenter             = presenter;
            _customFieldRepository = customFieldRepository;
            _origin                = origin;
        }

        public async Task<PaginationResult<CustomFieldBaseGetModel>> HandleQuery(GetCustomFieldsQuery query)
        {
            // A query without parameters falls back to a fresh parameter object, so it has no
            // filter and no order.
            var @params = query.Param ?? new GetCollectionQueryParams<CustomFieldSpecification, CustomFieldOrdering>();

            var filters = new List<IFilter<CustomField>>();
            // A null specification contributes no filters. The list is still created, so the
            // visibility filter can be added below.
            filters.AddRange(@params.Filter?.AsEnumerableFilters() ?? Array.Empty<IFilter<CustomField>>());
            // HasRole is given both Agent and Admin. When it returns false, OnlyPublicFilter is
            // added on top of any filters the caller supplied.
            if (!_origin.HasRole(UserRoleHd.Agent, UserRoleHd.Admin))
            {
                filters.Add(new OnlyPublicFilter());
            }

            // A null Order passes null as the ordering. The presenter runs after paging, through
            // Cast, so only the items on the returned page are converted.
            return (await PaginationResult<CustomField>.CreateAsync(_customFieldRepository.Get(filters, @params.Order?.AsOrder()), @params.Offset, @params.Limit))
                   .Cast(x => _presenter.Present(x));
        }
    }
}
