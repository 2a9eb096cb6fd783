/*
 * Exposes CRUD endpoints at /ticket-assignments, every one restricted to the Advanced role. Reads
 * go straight from the repository through the presenter. Creation builds the entity with the
 * factory, adds it to the repository and commits. Updates go through the update service, and
 * deletes go by Guid id. Each write ends with unitOfWork.SaveChanges, so changes persist only
 * after that call.
 */
using Tallarel.Helpdesk.Application.TicketAssignments;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Pagination;
using Tallarel.Helpdesk.RestApi.Models;
using Tallarel.Helpdesk.RestApi.Presentation;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Resources;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.Helpdesk.TicketAssignments;
using Tallarel.Helpdesk.UnitOfWork;
using Nancy;
using Nancy.ModelBinding;
using System;

namespace Tallarel.Helpdesk.RestApi.Modules
{
    public class TicketAssignmentModule : NancyModule
    {
        public TicketAssignmentModule(IUnitOfWork unitOfWork, ITicketAssignmentRepository ticketAssignmentRepository,
            ITicketAssignmentFactory ticketAssignmentFactory, ITicketAssignmentUpdateService ticketAssignmentUpdateService, IPresenterFacade presenter) : base("/ticket-assignments")
        {
            Get["/"] = _ =>
            {
                this.RequireUserRole(UserRole.Advanced);

                // The non-generic query parameters carry offset and limit but no filter, so every
                // assignment is fetched and then paged.
                var parameters = this.Bind<GetCollectionQueryParams>();

                // The domain type is fully qualified because the bare TicketAssignment resolves to
                // the resource model from the RestModels.Resources import.
                var assignments = new PaginationResult<DomainModel.TicketAssignments.TicketAssignment>(ticketAssignmentRepository.GetAll(), parameters.Offset, parameters.Limit)
                    .Cast<TicketAssignment>(presenter.Present<DomainModel.TicketAssignments.TicketAssignment, TicketAssignment>);

                return Response.AsJson(assignments);
            };

            Get["/{id}"] = _ =>
            {
                this.RequireUserRole(UserRole.Advanced);

                // The id is bound as a Guid, unlike articles, which also accept integer ids.
                var parameters = this.Bind<GetItem<Guid>>();

                var assignment = ticketAssignmentRepository.Get(parameters.Id);

                return Response.AsJson(presenter.Present<DomainModel.TicketAssignments.TicketAssignment, TicketAssignment>(assignment));
            };

            Post["/"] = _ =>
            {
                this.RequireUserRole(UserRole.Advanced);

                var parameters = this.Bind<NewTicketAssignment>();

                // The factory builds the entity from the request body, and Add stages it. It is
                // written only by the SaveChanges that follows.
                var assignment = ticketAssignmentFactory.Create(parameters);

                ticketAssignmentRepository.Add(assignment);

                unitOfWork.SaveChanges();

                // Only the new assignment's id is returned with 201, not a presented resource.
                return Response.AsJson(new v<Guid>(assignment.Id)).WithStatusCode(HttpStatusCode.Created);
            };

            Put["/{id}"] = _ =>
            {
                this.RequireUserRole(UserRole.Advanced);

                // The route id is not read separately; the update service gets everything from the
                // bound AssignmentUpdate.
                var parameters = this.Bind<AssignmentUpdate>();

                ticketAssignmentUpdateService.Update(parameters);

                unitOfWork.SaveChanges();

                return HttpStatusCode.NoContent;
            };

            Delete["/{id}"] = _ =>
            {
                this.RequireUserRole(UserRole.Advanced);

                var parameters = this.Bind<GetItem<Guid>>();

                // Removal is staged in the repository and persisted by the SaveChanges call below.
                ticketAssignmentRepository.Delete(parameters.Id);

                unitOfWork.SaveChanges();

                return HttpStatusCode.NoContent;
            };
        }
    }
}
