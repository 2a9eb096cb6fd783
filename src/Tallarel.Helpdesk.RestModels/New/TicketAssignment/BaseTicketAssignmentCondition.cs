/*
 * Abstract base for ticket assignment conditions, read through NJsonSchema's inheritance converter
 * using a "type" property whose values are TicketAssignmentConditionType member names. Type has no
 * setter; each subclass passes its fixed value to the constructor, so Type always matches the
 * concrete class.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using NJsonSchema.Converters;

namespace Tallarel.Helpdesk.RestModels.New.TicketAssignment
{
    [JsonInheritanceConverter(typeof(BaseTicketAssignmentCondition), "type")]
    [JsonInheritance(nameof(TicketAssignmentConditionType.Category), typeof(CategoryTicketAssignmentConditionModel))]
    [JsonInheritance(nameof(TicketAssignmentConditionType.Department), typeof(DepartmentTicketAssignmentConditionModel))]
    [JsonInheritance(nameof(TicketAssignmentConditionType.RequesterUserGroup), typeof(RequesterUserGroupTicketAssignmentConditionModel))]
    public abstract class BaseTicketAssignmentCondition
    {
        protected BaseTicketAssignmentCondition(TicketAssignmentConditionType type)
        {
            Type = type;
        }

        [Required]
        public TicketAssignmentConditionType Type { get; }
    }
}
