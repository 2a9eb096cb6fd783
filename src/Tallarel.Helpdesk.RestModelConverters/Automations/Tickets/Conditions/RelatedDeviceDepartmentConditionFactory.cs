/*
 * Builds a related-device-department condition for the Creation and Schedule triggers, pairing a
 * FullOperatorIs name with an optional department resolved by id through the department
 * repository. Update has no department condition and throws.
 */
using Tallarel.Helpdesk.DevicesAndDepartments.Departments;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using System;

namespace Tallarel.Helpdesk.RestModelConverters.Automations.Tickets.Conditions
{
    /// <summary>
    /// The argument is an optional department id. A whitespace-only value is not treated as empty
    /// and makes int.Parse throw.
    /// </summary>
    public class RelatedDeviceDepartmentConditionFactory : ISingleConditionFactory<string>
    {
        private readonly IDepartmentRepository _departmentRepository;

        public RelatedDeviceDepartmentConditionFactory(IDepartmentRepository departmentRepository)
        {
            _departmentRepository = departmentRepository;
        }

        public AutomationCondition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            // This runs before the trigger check, so the repository is queried even for Update,
            // which then throws NotSupportedException anyway. A bad id shows up as FormatException
            // rather than NotSupportedException.
            DomainModel.DevicesAndDepartments.Department department =
                !string.IsNullOrEmpty(argument)
                ? _departmentRepository.Get(int.Parse(argument))
                : null;

            switch (trigger)
            {
                case AutomationTrigger.AfterCreation:
                case AutomationTrigger.OnSchedule:
                    // Enum.Parse matches the operator case-insensitively and throws
                    // ArgumentException for a name not in FullOperatorIs.
                    return new RelatedDeviceDepartmentCondition((FullOperatorIs)Enum.Parse(typeof(FullOperatorIs), @operator, true), department);
                // Update falls through to default and always throws NotSupportedException.
                case AutomationTrigger.AfterUpdate:
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
