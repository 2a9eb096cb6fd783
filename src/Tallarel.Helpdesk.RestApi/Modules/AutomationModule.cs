/*
 * Exposes administrator-only create, read, list, update and delete endpoints under /automations.
 * The constructor only registers the route handlers, and Nancy runs each lambda per request. A
 * handler binds the input and calls the repository, factory or update service; write routes then
 * commit through the shared unit of work before replying. The presenter maps domain automations to
 * REST Automation resources, either singly or page by page through PaginationResult.Cast.
 */
using System;
using Tallarel.Helpdesk.Application.Automations;
using Tallarel.Helpdesk.Automations;
using Tallarel.Helpdesk.Automations.Filters;
using Tallarel.Helpdesk.Automations.Ordering;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Pagination;
using Tallarel.Helpdesk.RestApi.Models;
using Tallarel.Helpdesk.RestApi.Presentation;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.Helpdesk.UnitOfWork;
using Nancy;
using Nancy.ModelBinding;

namespace Tallarel.Helpdesk.RestApi.Modules
{
    public class AutomationModule : NancyModule
    {
        public AutomationModule(
            IUnitOfWork unitOfWork,
            IAutomationRepository automationRepository,
            IAutomationFactory automationFactory,
            IAutomationUpdateService automationUpdateService,
            IPresenterFacade presenter) : base("/automations")
        {

            Get["/"] = _ =>
            {
                // In every handler of this module the role check runs before any binding or data
                // access.
                this.RequireUserRole(UserRole.Administrator);

                var queryParams = this.Bind<GetCollectionQueryParams<TicketAutomationSpecification>>();
                // A request with no filter gets an empty specification rather than null, so
                // AsEnumerableFilters can be read below.
                var specification = queryParams.Filter ?? new TicketAutomationSpecification();
                // Ordering is fixed to ascending by subject, and the bound parameter type has no
                // Order, so clients cannot change it.
                var order = new AutomationSubjectOrder(orderAscending: true);
                var automations =
                    automationRepository.Get(specification.AsEnumerableFilters, order);

                // Offset and Limit are passed through unchanged, and Cast maps each automation on
                // the page to its REST form with presenter.Present.
                var paginationResult = new PaginationResult<Tallarel.Helpdesk.DomainModel.Automations.Automation>(automations, queryParams.Offset, queryParams.Limit)
                                                .Cast<Automation>(presenter.Present);
                return Response.AsJson(paginationResult);
            };

            Get["/{id}"] = _ =>
            {
                this.RequireUserRole(UserRole.Administrator);

                var automationRequest = this.Bind<GetItem<Guid>>();
                var automaton = automationRepository.Get(automationRequest.Id);
                var result = presenter.Present<Tallarel.Helpdesk.DomainModel.Automations.Automation, Automation>(automaton);
                return Response.AsJson(result);
            };

            Post["/"] = _ =>
            {
                this.RequireUserRole(UserRole.Administrator);
                var newAutomation = this.Bind<RestModels.New.NewAutomation>();
                var automation = automationFactory.CreateAutomation(newAutomation);

                automationRepository.Add(automation);
                // Changes are committed before the response is built, so the 201 body describes an
                // automation that has already been saved.
                unitOfWork.SaveChanges();

                var result = presenter.Present<Tallarel.Helpdesk.DomainModel.Automations.Automation, Automation>(automation);
                return Response.AsJson(result).WithStatusCode(HttpStatusCode.Created);
            };

            Put["/{id}"] = _ =>
            {
                this.RequireUserRole(UserRole.Administrator);

                var updateAutomation = this.Bind<AutomationUpdate>();
                automationUpdateService.Update(updateAutomation);
                // The update service's changes are persisted only by this SaveChanges, and the
                // reply is 204 with no body.
                unitOfWork.SaveChanges();

                return HttpStatusCode.NoContent;
            };

            Delete["/{id}"] = _ =>
            {
                this.RequireUserRole(UserRole.Administrator);

                var automationRequest = this.Bind<GetItem<Guid>>();
                automationRepository.Delete(automationRequest.Id);
                unitOfWork.SaveChanges();

                return HttpStatusCode.NoContent;
            };
        }
    }
}
