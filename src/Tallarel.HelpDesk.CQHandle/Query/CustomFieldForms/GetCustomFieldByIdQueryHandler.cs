/*
 * Returns a single custom field by id as its REST get model, hiding non-public fields from callers
 * who fail the staff role check. The field is loaded from the repository first, then the role of
 * the current origin is checked, and only a field that passes reaches the presenter. The handler
 * keeps no state between calls; its three collaborators come in through the constructor.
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
    public sealed class GetCustomFieldByIdQueryHandler : BaseHandler, IQueryHandler<GetCustomFieldByIdQuery, CustomFieldBaseGetModel>
    {
        readonly IOriginContext _origin;
        readonly ICustomFieldRepository _customFieldRepository;
        readonly IPresenter<CustomField, CustomFieldBaseGetModel> _presenter;
        public GetCustomFieldByIdQueryHandler(IPresenter<CustomField, CustomFieldBaseGetModel> presenter,
                                              ICustomFieldRepository customFieldRepository,
                                              IOriginContext origin)
        {
            _presenter = presenter;
            _customFieldRepository = customFieldRepository;
            _origin = origin;
        }
        public async Task<CustomFieldBaseGetModel> HandleQuery(GetCustomFieldByIdQuery query)
        {
            var field = await _customFieldRepository.GetAsync(query.Id);
            // The role check runs after the load, so the field is always fetched and the check
            // only decides whether its visibility matters. Callers for whom HasRole with Admin and
            // Agent is true see fields of every visibility.
            if(!_origin.HasRole(UserRoleHd.Admin, UserRoleHd.Agent))
            {
                // A non-public field is reported with NotFoundException rather than a forbidden
                // error, so the response does not tell such a caller that the field exists.
                if(field.Visibility != CustomFieldVisibility.Public)
                    throw new NotFoundException<CustomField>();
            }
            return _presenter.Present(field);
        }
    }
}
