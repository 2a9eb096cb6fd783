/*
 * Builds a category condition for ticket assignment by parsing the argument strings as GUIDs and
 * keeping the repository's categories whose Id is among them.
 */
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.RestModels.New.TicketAssignment;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.RestModelConverters.TicketAssignments.TicketAssignmentCondition
{
    public class CategoryTicketAssignmentConditionConverter : ISingleTicketAssignmentConditionFactory
    {
        private readonly ICategoryRepository _categoryRepository;

        public CategoryTicketAssignmentConditionConverter(ICategoryRepository categoryRepository)
        {
            _categoryRepository = categoryRepository;
        }


        public DomainModel.TicketAssignmentCondition.TicketAssignmentCondition Create(BaseTicketAssignmentCondition baseModel)
        {
            // The provider routes by Type, and a model of any other class makes this cast throw.
            var ticketAssignmentModel = (CategoryTicketAssignmentConditionModel)baseModel;

            var ids = new List<Guid>();
            // Null Arguments leave ids empty, which gives an empty Categories list; a malformed
            // GUID makes Guid.Parse throw.
            if (ticketAssignmentModel.Arguments != null)
            {
                ids = ticketAssignmentModel.Arguments.Select(Guid.Parse).ToList();
            }

            // Ids with no matching category are dropped silently, so two ids with one match give
            // one category.
            var categories = _categoryRepository.GetAll().Where(x => ids.Contains(x.Id)).ToList();

            var condition = new CategoryTicketAssignmentCondition
            {
                Id = Guid.NewGuid(),
                Categories = categories
            };

            return condition;
        }
    }
}
