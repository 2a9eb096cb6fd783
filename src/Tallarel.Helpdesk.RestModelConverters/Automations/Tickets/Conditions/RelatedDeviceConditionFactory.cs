/*
 * Builds a related-device condition from an operator name and an optional numeric device id. The
 * device is resolved through the device repository first, and then the trigger picks both the
 * condition class and the operator enum.
 */
using Tallarel.Helpdesk.DevicesAndDepartments.Devices;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using System;

namespace Tallarel.Helpdesk.RestModelConverters.Automations.Tickets.Conditions
{
    /// <summary>
    /// Uses IsNullOrWhiteSpace, so a blank argument such as "  " also yields a null device rather
    /// than a parse failure.
    /// </summary>
    public class RelatedDeviceConditionFactory : ISingleConditionFactory<string>
    {
        private readonly IDeviceRepository _deviceRepository;

        public RelatedDeviceConditionFactory(IDeviceRepository deviceRepository)
        {
            _deviceRepository = deviceRepository;
        }

        public AutomationCondition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            // The lookup runs for every trigger, so a non-blank, non-numeric id throws
            // FormatException from int.Parse even when the trigger would be rejected afterwards.
            // int.Parse accepts whitespace around digits, so " 7 " parses as 7.
            DomainModel.DevicesAndDepartments.Device device =
                !string.IsNullOrWhiteSpace(argument)
                ? _deviceRepository.Get(int.Parse(argument))
                : null;

            switch (trigger)
            {
                case AutomationTrigger.AfterCreation:
                case AutomationTrigger.OnSchedule:
                    return new RelatedDeviceCondition((FullOperatorIs)Enum.Parse(typeof(FullOperatorIs), @operator, true),
                                                      device);
                // Update uses FullChangedWithSetOperator; the other triggers use FullOperatorIs.
                case AutomationTrigger.AfterUpdate:
                    return new RelatedDeviceChangedCondition((FullChangedWithSetOperator)Enum.Parse(typeof(FullChangedWithSetOperator), @operator, true),
                        device);
                default:
                    // Reached only for a trigger value other than the three handled above. The
                    // device lookup has already run by this point.
                    throw new NotSupportedException();
            }
        }
    }
}
