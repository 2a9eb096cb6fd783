/*
 * Applies an AssignmentUpdate by building an updater through CreateUpdater and passing it to the
 * ticket assignment repository's Update. Category ids are turned into Category entities through
 * the category repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.CategoriesAndPriorities;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.Helpdesk.TicketAssignments;
using Tallarel.Helpdesk.Devices;

namespace Tallarel.Helpdesk.Application.TicketAssignments
{
    public partial class TicketAssignmentUpdateService : ITicketAssignmentUpdateService
    {
        private readonly ITicketAssignmentRepository _ticketAssignmentRepository;
        private readonly ICategoryRepository _categoryRepository;
        private readonly IDeviceRemoteModule _deviceRemoteModule;

        public TicketAssignmentUpdateService(ITicketAssignmentRepository ticketAssignmentRepository, ICategoryRepository categoryRepository, IDeviceRemoteModule deviceRemoteModule)
        {
            _ticketAssignmentRepository = ticketAssignmentRepository;
            _categoryRepository = categoryRepository;
            _deviceRemoteModule = deviceRemoteModule;
        }

        /// <summary>
        /// The updater is fully built before the repository is called, so an error while building
        /// it stops the update before it starts.
        /// </summary>
        public void Update(AssignmentUpdate assignmentUpdate)
        {
            var updater = CreateUpdater(assignmentUpdate);
            _ticketAssignmentRepository.Update(updater);
        }

        private IEnumerable<Category> GetCategories(IEnumerable<string> categoryIds)
        {
            // The result is lazy, with no ToList, so Guid parsing and repository lookups run only
            // when the sequence is enumerated and repeat on each enumeration; null ids give an
            // empty sequence.
            return categoryIds != null ? categoryIds.Select(x => new Guid(x)).Select(categoryId => _categoryRepository.Get(categoryId)) : Enumerable.Empty<Category>();
        }
    }
}
