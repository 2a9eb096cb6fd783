/*
 * Evaluates whether a ticket's related device belongs to a department, which needs device data
 * from IDeviceRemoteModule. The factory creates the condition only for ticket creation, and the
 * condition only stores Operator and Argument; its own Filter refuses to run. Evaluation goes
 * through RelatedDeviceDepartmentConditionExtend instead, which receives the condition, looks up
 * the department's devices and returns a predicate over Ticket targets rather than ticket events.
 */
using System;
using System.Linq;
using Tallarel.Conditionals;
using Tallarel.Helpdesk.Automations.Base;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Devices;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Devices;
using Tallarel.Helpdesk.PropertyUpdater.Helpers;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public class RelatedDeviceDepartmentConditionFactory : ISingleConditionFactory<String>
    {
        /// <summary>
        /// Operator names are parsed into FullOperatorIs ignoring case, and any trigger other than
        /// OnTicketCreated throws NotSupportedException.
        /// </summary>
        public Condition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            switch (trigger)
            {
                case AutomationTrigger.OnTicketCreated:
                    return new RelatedDeviceDepartmentCondition((FullOperatorIs)Enum.Parse(typeof(FullOperatorIs), @operator, true), argument);
                default:
                    throw new NotSupportedException();
            }
        }
    }

    public class RelatedDeviceDepartmentCondition : Condition, ITicketConditionType, IExtendedCondition
    {
        public TicketConditionType Type
        {
            get { return TicketConditionType.TicketRelatedDeviceDepartment; }
        }

        [Required]
        public FullOperatorIs Operator { get; set; }

        [Required]
        public String Argument { get; set; }

        public RelatedDeviceDepartmentCondition(FullOperatorIs @operator, String argument)
        {
            Operator = @operator;
            Argument = argument;
        }

        protected RelatedDeviceDepartmentCondition()
        {
        }

        /// <summary>
        /// Always throws, so callers must evaluate this condition through the extend class below.
        /// </summary>
        public override Func<TTarget, bool> Filter<TTarget>()
        {
            throw new NotSupportedException("Use condition extend instead");
        }

    }


    public class RelatedDeviceDepartmentConditionExtend : IConditionExtend
    {
        private readonly IDeviceRemoteModule _deviceRemoteModule;

        public RelatedDeviceDepartmentConditionExtend(IDeviceRemoteModule deviceRemoteModule)
        {
            _deviceRemoteModule = deviceRemoteModule;
        }

        public Func<T, bool> Filter<T>(IExtendedCondition extendedCondition)
        {
            // Throws InvalidCastException if given any other IExtendedCondition type.
            var condition = (RelatedDeviceDepartmentCondition)extendedCondition;

            // Argument is the department id, and the list is fetched once when the predicate is
            // built, so Is and IsNot check against that snapshot.
            var listOfDevicesInDepartment = _deviceRemoteModule.GetDepartmentDevices(condition.Argument);

            switch (condition.Operator)
            {
                case FullOperatorIs.Is:
                    return t => t is Ticket && listOfDevicesInDepartment.Contains((t as Ticket).RelatedDeviceId);
                case FullOperatorIs.IsNot:
                    return t => t is Ticket && !listOfDevicesInDepartment.Contains((t as Ticket).RelatedDeviceId);
                // IsSet and IsNotSet ignore Argument and call GetDevice for each ticket evaluated;
                // an empty device id, or an empty department id on the device, counts as not set.
                case FullOperatorIs.IsSet:
                    return t => t is Ticket && !String.IsNullOrEmpty((t as Ticket).RelatedDeviceId) && !String.IsNullOrEmpty(_deviceRemoteModule.GetDevice((t as Ticket).RelatedDeviceId).DepartmentId);
                case FullOperatorIs.IsNotSet:
                    return t => t is Ticket && (String.IsNullOrEmpty((t as Ticket).RelatedDeviceId) || String.IsNullOrEmpty(_deviceRemoteModule.GetDevice((t as Ticket).RelatedDeviceId).DepartmentId));
            }
            throw new ArgumentOutOfRangeException();
        }

    }
}
