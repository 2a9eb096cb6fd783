/*
 * Returns one custom field form by id, mapped to its REST get model by the injected presenter. The
 * handler chains two calls: an awaited repository lookup on the query's Id, then a synchronous
 * Present on the result. Unlike the single custom field lookup, it makes no role or visibility
 * check, so any caller that reaches it gets the form as loaded.
 */
using System.Data.Entity;
using System.Threading.Tasks;
using Tallarel.Core.App;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.RestModels.Resources.CustomFields;
using Tallarel.HelpDesk.CQHandle.Query.CustomFieldForms;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.HelpDesk.Domain.Query.Tickets.TicketEvent.Stats;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using System;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.CustomFieldForm.Repository;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms;
using Tallarel.Helpdesk.CustomFieldForm.Queries;
using Tallarel.Helpdesk.CustomFieldForm.Filters.CustomFieldForms;
using Tallarel.Helpdesk.CustomFieldForm.Ordering.CustomFieldForms;
using Tallarel.Core.Domain.Model.Rest;

namespace Tallarel.HelpDesk.CQHandle.Query.CustomFieldForms
{
    public sealed class GetCustomFieldFormByIdQueryHandler : BaseHandler, IQueryHandler<GetCustomFieldFormByIdQuery, CustomFieldFormGetModel>
    {
        /// <summary>
        /// Holds the form repository despite its name, and it is the only data source of this
        /// handler.
        /// </summary>
        readonly ICustomFieldFormRepository _customFieldRepository;
        readonly IPresenter<CustomFieldForm, CustomFieldFormGetModel> _presenter;
        public GetCustomFieldFormByIdQueryHandler(IPresenter<CustomFieldForm, CustomFieldFormGetModel> presenter,
                                              ICustomFieldFormRepository customFieldRepository)
        {
            _presenter = presenter;
            _customFieldRepository = customFieldRepository;
        }
        public async Task<CustomFieldFormGetModel> HandleQuery(GetCustomFieldFormByIdQuery query)
        {
            // Whatever GetAsync yields for the id, including its handling of an unknown id, passes
            // straight to the presenter.
            var field = await _customFieldRepository.GetAsync(query.Id);
            return _presenter.Present(field);
        }
    }
}
