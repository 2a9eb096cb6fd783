/*
 * Expands one bulk ticket update request into a lazily produced sequence of per-ticket updaters.
 * Convert parses every ticket id, then validates and resolves the optional category, priority,
 * assignee and status changes once. It then yields one TicketUpdater per id, carrying only the
 * fields whose NeedsUpdate flag is set. The three injected lookups are used only for that
 * resolution step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Priorities;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.Tickets {
    internal class MultipleTicketUpdateConverter : IRestModelConverter<TicketsUpdate, IEnumerable<TicketUpdater>>
    {
        private readonly ICategoryRepository _categoryRepository;
        private readonly IPriorityRepository _priorityRepository;
        private readonly IUserService _userService;
        
        public MultipleTicketUpdateConverter(
            ICategoryRepository categoryRepository, 
            IPriorityRepository priorityRepository,
            IUserService userService) {
            _categoryRepository = categoryRepository;
            _priorityRepository = priorityRepository;
            _userService = userService;
        }

        /// <summary>
        /// Because the body contains yield return, parsing, validation and repository lookups are
        /// deferred until the caller first enumerates the result, so an invalid id or status throws
        /// during enumeration rather than from the Convert call itself.
        /// </summary>
        public IEnumerable<TicketUpdater> Convert(TicketsUpdate ticketsUpdate) {
            // ToArray forces every id to be parsed before any updater is yielded, so ids such as
            // {a valid GUID, "abc"} fail the whole batch instead of producing a partial sequence.
            var ids = ticketsUpdate.Ids.Select(id => {
                Require.IsTrue<ArgumentException<Ticket>>(Guid.TryParse(id, out var ticketId),
                    () => new ArgumentException<Ticket>("Ticket identifier is invalid '" + id + "'"));
                return ticketId;
            }).ToArray();
                
            // Each referenced entity is looked up once, before the loop, and that same instance is
            // assigned to every yielded updater.
            Category category = null;
            if (ticketsUpdate.CategoryId.NeedsUpdate) {
                Require.IsTrue<ArgumentException<Category>>(
                    Guid.TryParse(ticketsUpdate.CategoryId.NewValue, out var categoryId),
                    () => new ArgumentException<Category>("Category identifier is invalid '" + ticketsUpdate.CategoryId.NewValue + "'"));
                category = _categoryRepository.Get(categoryId);
            }
            Priority priority = null;
            if (ticketsUpdate.PriorityId.NeedsUpdate) {
                Require.IsTrue<ArgumentException<Priority>>(
                    Guid.TryParse(ticketsUpdate.PriorityId.NewValue, out var priorityId),
                    () => new ArgumentException<Priority>("Priority identifier is invalid '" + ticketsUpdate.PriorityId.NewValue + "'"));
                priority = _priorityRepository.Get(priorityId);
            }
            User assignee = null;
            if (ticketsUpdate.AssigneeId.NeedsUpdate) {
                // A null new assignee is rejected, so a bulk update can reassign tickets but can
                // never clear their assignee.
                Require.IsTrue<ArgumentException<User>>(ticketsUpdate.AssigneeId.NewValue.HasValue,
                    () => new ArgumentException<User>("Can not change assignee in multiple ticketst to unset."));
                assignee = _userService.Get(ticketsUpdate.AssigneeId.NewValue.Value);
            }
            if (ticketsUpdate.Status.NeedsUpdate) {
                // Status may be changed to any value except New.
                Require.IsFalse<ArgumentException<TicketStatus>>(ticketsUpdate.Status.NewValue == TicketStatus.New,
                    () => new ArgumentException<TicketStatus>("Can not change ticket status to new"));
            }
            
            foreach (var ticketId in ids) {
                
                var result = new TicketUpdater {
                    Id = ticketId
                };
                // Fields whose flag is false are left unset on the updater, so only the requested
                // changes are carried per ticket.
                if (ticketsUpdate.CategoryId.NeedsUpdate) {
                    result.Category = category;
                }
                if (ticketsUpdate.PriorityId.NeedsUpdate) {
                    result.Priority = priority;
                }
                if (ticketsUpdate.AssigneeId.NeedsUpdate) {
                    result.Assignee = assignee;
                }
                if (ticketsUpdate.Status.NeedsUpdate) {
                    result.Status = ticketsUpdate.Status.NewValue;
                }
                yield return result;
            }
        }        
    }
}
