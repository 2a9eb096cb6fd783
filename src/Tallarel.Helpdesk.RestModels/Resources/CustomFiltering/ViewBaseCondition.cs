/*
 * Root of the view condition models. The "subject" discriminator selects a closed generic class
 * for each Subject member, and that class fixes both the operator enum and the argument type
 * allowed for the subject. DisplayId alone takes a single int argument, Watched takes none, and
 * every other mapped subject takes a sequence of arguments. ToString overrides down the hierarchy
 * build readable text from the subject, operator and arguments.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using NJsonSchema.Converters;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFiltering
{
    // One condition class can serve several subjects. LastUpdate and CreationDate both use
    // DateOperator with object arguments, and AssigneeGroup and RequesterGroup both use
    // UserGroupOperator with UserGroup values. For example, JSON with "subject": "Priority"
    // becomes ViewConditionMultipleArguments of PriorityOperator and Priority. A Subject member
    // left out of this list has no class to bind to.
    [JsonInheritanceConverter(typeof(ViewBaseCondition), "subject")]
    [JsonInheritance(nameof(Subject.DisplayId), typeof(ViewConditionSingleArgument<Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators.DisplayIdOperator, int>))]
    [JsonInheritance(nameof(Subject.Status), typeof(ViewConditionMultipleArguments<Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators.StatusOperator, Tallarel.Helpdesk.DomainModel.Tickets.TicketStatus>))]
    [JsonInheritance(nameof(Subject.Priority), typeof(ViewConditionMultipleArguments<Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators.PriorityOperator, Priorities.Priority>))]
    [JsonInheritance(nameof(Subject.Subject), typeof(ViewConditionMultipleArguments<Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators.SubjectOperator, string>))]
    [JsonInheritance(nameof(Subject.Category), typeof(ViewConditionMultipleArguments<Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators.CategoryOperator, Categories.Category>))]
    [JsonInheritance(nameof(Subject.LastUpdate), typeof(ViewConditionMultipleArguments<Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators.DateOperator, object>))]
    [JsonInheritance(nameof(Subject.Requester), typeof(ViewConditionMultipleArguments<Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators.RequesterOperator, Tallarel.HelpDesk.Domain.Model.Users.Rest.User>))]
    [JsonInheritance(nameof(Subject.Assignee), typeof(ViewConditionMultipleArguments<Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators.AssigneeOperator, Tallarel.HelpDesk.Domain.Model.Users.Rest.User>))]
    [JsonInheritance(nameof(Subject.RelatedDevice), typeof(ViewConditionMultipleArguments<Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators.RelatedDeviceOperator, Tallarel.HelpDesk.Domain.Model.Devices.Rest.Device>))]
    [JsonInheritance(nameof(Subject.RelatedDeviceDepartment), typeof(ViewConditionMultipleArguments<Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators.RelatedDeviceDepartmentOperator, Tallarel.HelpDesk.Domain.Model.Devices.Rest.Department>))]
    [JsonInheritance(nameof(Subject.CreationDate), typeof(ViewConditionMultipleArguments<Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators.DateOperator, object>))]
    [JsonInheritance(nameof(Subject.Watched), typeof(EmptyViewCondition))]
    [JsonInheritance(nameof(Subject.AssigneeGroup), typeof(ViewConditionMultipleArguments<Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators.UserGroupOperator, Users.UserGroup>))]
    [JsonInheritance(nameof(Subject.RequesterGroup), typeof(ViewConditionMultipleArguments<Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators.UserGroupOperator, Users.UserGroup>))]
    [JsonInheritance(nameof(Subject.ApprovalPath), typeof(ViewConditionMultipleArguments<Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators.ApprovalPathOperator, Tallarel.HelpDesk.Domain.Model.Users.Rest.User>))]
    public abstract class ViewBaseCondition
    {
        // Settable because one generic class serves several subjects, so the subject cannot be
        // derived from the type alone.
        [Required]
        public Subject Subject { get; set; }
        
        // Prints only the subject enum's name, so an EmptyViewCondition for Watched prints
        // "Watched". Subclasses override it to add the operator and arguments.
        public override string ToString()
        {
            return $"{Subject}";
        }
    }
}
