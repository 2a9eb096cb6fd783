/*
 * Parallel hierarchy to BaseTicketAssignmentCondition, with the same "type" discriminator and the
 * same three TicketAssignmentConditionType names mapped to its own GetModel subclasses. Type is
 * get-only and set once by each subclass constructor, so the value cannot differ from the concrete
 * class.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using NJsonSchema.Converters;

namespace Tallarel.Helpdesk.RestModels.New.TicketAssignment
{
    [JsonInheritanceConverter(typeof(BaseTicketAssignmentConditionGetModel), "type")]
    [JsonInheritance(nameof(TicketAssignmentConditionType.Category), typeof(CategoryTicketAssignmentConditionGetModel))]
    [JsonInheritance(nameof(TicketAssignmentConditionType.Department), typeof(DepartmentTicketAssignmentConditionGetModel))]
    [JsonInheritance(nameof(TicketAssignmentConditionType.RequesterUserGroup), typeof(RequesterUserGroupTicketAssignmentConditionGetModel))]
    public abstract class BaseTicketAssignmentConditionGetModel
    {
        protected BaseTicketAssignmentConditionGetModel(TicketAssignmentConditionType type)
        {
            Type = type;
        }

        [Required]
        public TicketAssignmentConditionType Type { get; }
    }
}
