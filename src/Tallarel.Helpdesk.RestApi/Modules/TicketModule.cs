/*
 * Serves the "/tickets" routes for listing, reading, creating, updating, deleting, merging and
 * marking tickets as read, plus each ticket's events and ticket statistics. Each route except
 * merge and delete calls RequireAuthentication, and delete requires the Administrator role
 * instead. Most routes then branch on whether the caller is an end user, who sees only tickets
 * they requested, in the end-user shape. Other callers get the agent shape. Writing routes call a
 * service and then SaveChanges on the shared unit of work before responding. Path ids go through
 * GetTicket, which accepts either a Guid or an integer.
 */
using Tallarel.Helpdesk.Application.Tickets;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Translations;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.RestApi.Models;
using Tallarel.Helpdesk.RestApi.Presentation;
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.Pagination;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Resources.TicketEvent;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Filters;
using Tallarel.Helpdesk.UnitOfWork;
using Nancy;
using Nancy.ModelBinding;

namespace Tallarel.Helpdesk.RestApi.Modules
{
    public class TicketModule : NancyModule
    {
        /// <summary>
        /// Kept as a field because GetTicket and the delete route use it; the other dependencies
        /// are only captured by the route lambdas.
        /// </summary>
        private readonly ITicketRepository _ticketRepository;

        public TicketModule(ITicketRepository ticketRepository,
            IUnitOfWork unitOfWork,
            IPresenterFacade presenter,
            ITicketAddingService ticketAddingService,
            ITicketUpdateService ticketUpdateService,
            ITicketCommentAddingService ticketCommentAddingService,
            ITicketEventRepository ticketEventRepository,
            ITicketStatsApplicationService ticketStatsApplicationService,
            ITicketMergingService ticketMergingService,
            ITicketMarkingAsReadService ticketMarkingAsReadService,
            TicketQueryingService ticketQueryingService
            )
            : base("/tickets")
        {
            this._ticketRepository = ticketRepository;

            Get["/"] = _ =>
            {
                UserIdentity user = this.RequireAuthentication();

                GetCollectionQueryParams<TicketFilters.TicketSpecification, TicketOrdering> queryParams =
                    this.Bind<GetCollectionQueryParams<TicketFilters.TicketSpecification, TicketOrdering>>();

                TicketFilters.TicketSpecification specification = queryParams.Filter ?? new TicketFilters.TicketSpecification();

                // For end users this overwrites any RequesterId the client sent, so they cannot
                // list other people's tickets.
                if (user.User.UserRole == UserRole.EndUser)
                {
                    specification.RequesterId = new[] { user.User.Id };
                }

                TicketOrdering ordering = queryParams.Order ?? new TicketOrdering();

                // The client ordering comes first; the ThenBy calls below only break ties within
                // it.
                var orderedTickets = ticketQueryingService.Execute(specification, ordering);

                if (user.User.UserRole == UserRole.EndUser)
                {
                    // End users are sorted by the date that counts for them, and then by Id, which
                    // gives a stable order across pages.
                    var paginationResult = new PaginationResult<Ticket>(orderedTickets.ThenByDescending(x => x.LastUpdateDateForEndUser).ThenBy(x => x.Id), queryParams.Offset, queryParams.Limit);
                    return Response.AsJson(paginationResult.Cast(presenter.Present<Ticket, Tallarel.Helpdesk.RestModels.Resources.TicketForEndUser>));
                }
                else
                {
                    // Agents get no Id tie-breaker, so tickets with equal update dates may shift
                    // between pages.
                    var paginationResult = new PaginationResult<Ticket>(orderedTickets.ThenByDescending(x => x.LastUpdateDate), queryParams.Offset, queryParams.Limit);
                    return Response.AsJson(paginationResult.Cast(presenter.Present<Ticket, Tallarel.Helpdesk.RestModels.Resources.TicketForAgent>));
                }
            };

            Get["/{id}"] = _ =>
            {
                UserIdentity user = this.RequireAuthentication();

                string ticketId = (string)_.id;

                Ticket ticket = this.GetTicket(ticketId);

                if (user.User.UserRole == UserRole.EndUser && ticket.Requester.Id != user.User.Id)
                    return HttpStatusCode.Forbidden;

                // The variable is typed as the end-user model, so the agent model must convert to
                // it for this conditional to compile.
                Tallarel.Helpdesk.RestModels.Resources.TicketForEndUser model = user.User.UserRole == Tallarel.Helpdesk.DomainModel.Users.UserRole.EndUser ?
                    presenter.Present<Ticket, Tallarel.Helpdesk.RestModels.Resources.TicketForEndUser>(ticket) :
                    presenter.Present<Ticket, Tallarel.Helpdesk.RestModels.Resources.TicketForAgent>(ticket);

                return Response.AsJson(model, HttpStatusCode.OK);
            };

            Post["/"] = _ =>
            {
                UserIdentity user = this.RequireAuthentication();

                NewTicket newTicket;

                // The body is bound to a different model for each role, so each role can only send
                // the fields its model carries.
                if (user.User.UserRole != UserRole.EndUser)
                    newTicket = this.Bind<NewTicketByAgent>();
                else
                    newTicket = this.Bind<NewTicketByEndUser>();

                Ticket ticket = ticketAddingService.AddTicket(newTicket);

                // The save runs before the ticket is presented, so a failed save never produces a
                // 201 response.
                unitOfWork.SaveChanges();

                RestModels.Resources.TicketForEndUser model = user.User.UserRole == UserRole.EndUser ?
                    presenter.Present<Ticket, RestModels.Resources.TicketForEndUser>(ticket) :
                    presenter.Present<Ticket, RestModels.Resources.TicketForAgent>(ticket);

                // AsJson sets 200 and WithStatusCode then replaces it, so the client receives 201
                // Created.
                return Response.AsJson(model, HttpStatusCode.OK).WithStatusCode(HttpStatusCode.Created);
            };

            Put["/{id}"] = _ =>
            {
                Ticket ticket = this.GetTicket(_.id);

                UserIdentity user = this.RequireAuthentication();

                // The same requester check as the single-ticket GET, applied before any body is
                // bound or change is made.
                if (user.User.UserRole == UserRole.EndUser && ticket.Requester.Id != user.User.Id)
                    return HttpStatusCode.Forbidden;

                var updateTicket = user.User.UserRole != UserRole.EndUser ?
                    this.Bind<Tallarel.Helpdesk.RestModels.New.UpdateTicketByAgent>() :
                    this.Bind<Tallarel.Helpdesk.RestModels.New.UpdateTicketByEndUser>();

                // The update is applied to the ticket that was loaded above and then stored by
                // SaveChanges.
                ticketUpdateService.Update(updateTicket, ticket);

                unitOfWork.SaveChanges();

                Tallarel.Helpdesk.RestModels.Resources.TicketForEndUser model = user.User.UserRole == UserRole.EndUser ?
                    presenter.Present<Ticket, Tallarel.Helpdesk.RestModels.Resources.TicketForEndUser>(ticket) :
                    presenter.Present<Ticket, Tallarel.Helpdesk.RestModels.Resources.TicketForAgent>(ticket);

                return Response.AsJson(model);
            };

            Delete["/{id}"] = _ =>
            {
                this.RequireUserRole(UserRole.Administrator);

                // This route binds the id only as a Guid and skips GetTicket, so an integer id is
                // not accepted here.
                GetItem<Guid> queryParams = this.Bind<GetItem<Guid>>();

                this._ticketRepository.Delete(queryParams.Id);
                unitOfWork.SaveChanges();
                return HttpStatusCode.NoContent;
            };

            Get["/{id}/events"] = _ =>
            {
                UserIdentity user = this.RequireAuthentication();

                Ticket ticket = this.GetTicket(_.id);

                if (user.User.UserRole == UserRole.EndUser && ticket.Requester.Id != user.User.Id)
                    return HttpStatusCode.Forbidden;

                // End users get a separate event query for requesters; both lists go through the
                // same presenter mapping.
                return user.User.UserRole == UserRole.EndUser ?
                    Response.AsJson(ticketEventRepository.GetEventsForRequester(ticket).Select(presenter.Present<Ticket, TicketEvent>), HttpStatusCode.OK) :
                    Response.AsJson(ticketEventRepository.GetEvents(ticket).Select(presenter.Present<Ticket, TicketEvent>), HttpStatusCode.OK);
            };

            Post["/{id}/events"] = _ =>
            {
                UserIdentity user = this.RequireAuthentication();
                Ticket ticket = this.GetTicket((string)_.id);

                if (user.User.UserRole == UserRole.EndUser && ticket.Requester.Id != user.User.Id)
                    return HttpStatusCode.Forbidden;

                // The cast gives both branches a common type; without it the conditional would not
                // compile.
                NewTicketComment newComment = user.User.UserRole == UserRole.EndUser ? (NewTicketComment)this.Bind<NewTicketCommentByEndUser>() : this.Bind<NewTicketCommentByAgent>();

                DomainModel.TicketEvents.TicketCommentAddedEvent addedEvent = ticketCommentAddingService.AddTicketComment(newComment, ticket);

                unitOfWork.SaveChanges();

                RestModels.Resources.TicketEvent.TicketCommentAddedEvent evnt = presenter.Present<DomainModel.TicketEvents.TicketCommentAddedEvent, RestModels.Resources.TicketEvent.TicketCommentAddedEvent>(addedEvent);

                return Response.AsJson(evnt, HttpStatusCode.Created);
            };

            Get["/stats"] = _ =>
            {
                UserIdentity user = this.RequireAuthentication();

                GetTicketStatsQueryParams queryParams = this.Bind<GetTicketStatsQueryParams>();

                TicketFilters.TicketSpecification filter = queryParams.Filter ?? new TicketFilters.TicketSpecification();

                if (user.User.UserRole == UserRole.EndUser)
                {
                    // As in the list route, end users' statistics are limited to their own tickets
                    // whatever filter they send.
                    filter.RequesterId = new[] { user.User.Id };
                }

                // AsEnumerableFilters is passed as a method group, not called, and the stats type
                // names are converted lazily by GetStatsTypes.
                var stats = ticketStatsApplicationService.GetStats(filter.AsEnumerableFilters, queryParams.From, queryParams.To, this.GetStatsTypes(queryParams.StatsTypes));

                return Response.AsJson(stats, HttpStatusCode.OK);
            };

            Post["/{id}/merge"] = _ =>
            {
                Ticket sourceTicket = this.GetTicket(_.id);

                var mergeTicket = this.Bind<MergeTicket>();

                // Both tickets are loaded before the permission check, because CanMerge decides
                // using the source and the destination together.
                Ticket destinationTicket = this.GetTicket(mergeTicket.DestinationTicketId);

                // This permission check is the only access check on this route.
                this.RequireAnyPermission(p => p.CanMerge(sourceTicket, destinationTicket));

                ticketMergingService.Merge(mergeTicket, sourceTicket, destinationTicket);

                unitOfWork.SaveChanges();

                return HttpStatusCode.NoContent;
            };

            Post["/{id}/mark-as-read"] = _ =>
            {
                this.RequireAuthentication();

                Ticket ticket = this.GetTicket((string)_.id);

                // The ticket's own Id is passed, so the route works with either a Guid or an
                // integer in the path.
                ticketMarkingAsReadService.MarkTicketAsRead(ticket.Id);

                unitOfWork.SaveChanges();

                return HttpStatusCode.NoContent;
            };
        }

        /// <summary>
        /// Resolves a path id in two forms: a Guid string is looked up by Guid; otherwise an
        /// integer string such as "42" is looked up by number. Anything else, such as "abc", throws
        /// ArgumentException.
        /// </summary>
        private Ticket GetTicket(string parameterId)
        {
            int ticketId;
            Guid guid;
            // The Guid parse is tried first; a plain number like "42" never parses as a Guid, so
            // it falls through to the integer lookup.
            if (Guid.TryParse(parameterId, out guid))
            {
                return _ticketRepository.Get(guid);
            }
            else if (int.TryParse(parameterId, out ticketId))
            {
                return this._ticketRepository.Get(ticketId);
            }

            throw new ArgumentException<Ticket>("cannot convert id");
        }

        /// <summary>
        /// Converts the requested stats type names to enum values lazily; a null array gives an
        /// empty sequence.
        /// </summary>
        IEnumerable<StatsType> GetStatsTypes(string[] statsTypes)
        {
            if (statsTypes == null)
                yield break;

            foreach (var statsType in statsTypes)
            {
                StatsType type;

                // A name that doesn't parse is skipped without an error. Enum.TryParse also
                // accepts numeric strings, so "5" yields value 5 even if no member has it.
                if (!Enum.TryParse(statsType, out type))
                    continue;

                yield return type;
            }
        }
    }
}
