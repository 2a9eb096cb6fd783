/*
 * Category assignment conditions in two shapes: one takes Arguments as strings, and the GetModel
 * variant holds Category objects instead. Both constructors fix Type to Category.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.RestModels.Resources.Categories;

namespace Tallarel.Helpdesk.RestModels.New.TicketAssignment
{
    public class CategoryTicketAssignmentConditionModel : BaseTicketAssignmentCondition
    {
        public CategoryTicketAssignmentConditionModel() : base(TicketAssignmentConditionType.Category)
        {
        }

        /// <summary>
        /// Required fails on a null list but accepts an empty one, since RequiredAttribute checks
        /// non-string values only for null.
        /// </summary>
        [Required]
        public List<string> Arguments { get; set; }
    }

    public class CategoryTicketAssignmentConditionGetModel : BaseTicketAssignmentConditionGetModel
    {
        public CategoryTicketAssignmentConditionGetModel() : base(TicketAssignmentConditionType.Category)
        {
        }

        [Required]
        public List<Category> Arguments { get; set; }
    }
}
