/*
 * Keeps a device's names, network addresses, optional department and agent ids, a VNC flag and a
 * soft-delete flag, and reports changes as domain events through the inherited PublishEvent.
 * Create copies every field from a DeviceUpdateModel and raises a created event. Update revives a
 * deleted device by overwriting all its fields. Otherwise it compares each field with the model
 * and raises one updated event that lists only the changed fields. Delete sets the flag and raises
 * a deleted event once.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Common.Domain.Updates;
using Tallarel.nVisionDotNet.Interoperability.Domain.Devices.Events;
using Tallarel.nVisionDotNet.Interoperability.Domain.Devices.Updates;
using System;

namespace Tallarel.nVisionDotNet.Interoperability.Domain.Devices
{
    public class Device : AggregateRoot<int>, IVersionedEntity
    {
        public Device(int id) : base(id)
        {
        }

        private Device() { }

        public string FriendlyName { get; private set; }
        public string DeviceName { get; private set; }
        public string Dns { get; private set; }
        public string Ip { get; private set; }
        public int? DepartmentId { get; private set; }
        public bool IsVncEnabled { get; private set; }
        public Guid? AgentId { get; private set; }

        public bool Deleted { get; private set; }
        public uint Version { get; private set; }

        public static Device Create(int id, DeviceUpdateModel updateModel)
        {
            var device = new Device(id)
            {
                DeviceName = updateModel.DeviceName,
                FriendlyName = updateModel.FriendlyName,
                Dns = updateModel.Dns,
                Ip = updateModel.Ip,
                DepartmentId = updateModel.DepartmentId,
                IsVncEnabled= updateModel.IsVncEnabled,
                AgentId= updateModel.AgentId
            };

            device.PublishEvent(new DeviceCreatedEvent(id));

            return device;
        }

        public void Update(DeviceUpdateModel updateModel)
        {
            // A deleted device is revived, not compared: all seven fields are overwritten, the
            // flag is cleared and a created event is raised. Consumers see it come back as a new
            // device, not as a list of changes.
            if (Deleted)
            {
                Deleted = false;
                FriendlyName = updateModel.FriendlyName;
                DeviceName = updateModel.DeviceName;
                Dns = updateModel.Dns;
                Ip = updateModel.Ip;
                DepartmentId = updateModel.DepartmentId;

                IsVncEnabled = updateModel.IsVncEnabled;
                AgentId = updateModel.AgentId;

                PublishEvent(new DeviceCreatedEvent(Id));

                return;
            }

            // Each slot stays null unless its field changes, so a null slot in the event means
            // that field kept its value.
            PropertyUpdated<string>? friendlyNameUpdate = null;
            PropertyUpdated<string>? deviceNameUpdate = null;
            PropertyUpdated<string>? dnsUpdate = null;
            PropertyUpdated<string>? ipUpdate = null;

            PropertyUpdated<int?>? departmentIdUpdate = null;

            PropertyUpdated<Guid?>? agentIdUpdate = null;

            PropertyUpdated<bool>? isVncEnabled = null;

            bool shouldPublishEvent = false;

            // The seven checks are independent. Each one records the old and new value before it
            // overwrites the field, so shouldPublishEvent is true only when at least one slot is
            // set.
            if (updateModel.FriendlyName != FriendlyName)
            {
                friendlyNameUpdate = new PropertyUpdated<string>(FriendlyName, updateModel.FriendlyName);
                FriendlyName = updateModel.FriendlyName;
                shouldPublishEvent = true;
            }

            if (updateModel.DeviceName != DeviceName)
            {
                deviceNameUpdate = new PropertyUpdated<string>(DeviceName, updateModel.DeviceName);
                DeviceName = updateModel.DeviceName;
                shouldPublishEvent = true;
            }

            // String != is ordinal and case-sensitive, so "Host1" to "host1" counts as a change.
            if (updateModel.Dns != Dns)
            {
                dnsUpdate = new PropertyUpdated<string>(Dns, updateModel.Dns);
                Dns = updateModel.Dns;
                shouldPublishEvent = true;
            }

            if (updateModel.Ip != Ip)
            {
                ipUpdate = new PropertyUpdated<string>(Ip, updateModel.Ip);
                Ip = updateModel.Ip;
                shouldPublishEvent = true;
            }

            // != on int? treats null against null as equal and null against 5 as different. Moving
            // from department 3 to none records old 3, new null.
            if (updateModel.DepartmentId != DepartmentId)
            {
                departmentIdUpdate = new PropertyUpdated<int?>(DepartmentId, updateModel.DepartmentId);
                DepartmentId = updateModel.DepartmentId;
                shouldPublishEvent = true;
            }

            // Guid? follows the same rule: clearing the agent records the old id against null.
            if (updateModel.AgentId != AgentId)
            {
                agentIdUpdate = new PropertyUpdated<Guid?>(AgentId, updateModel.AgentId);
                AgentId = updateModel.AgentId;
                shouldPublishEvent = true;
            }

            if (updateModel.IsVncEnabled != IsVncEnabled)
            {
                isVncEnabled = new PropertyUpdated<bool>(IsVncEnabled, updateModel.IsVncEnabled);
                IsVncEnabled = updateModel.IsVncEnabled;
                shouldPublishEvent = true;
            }

            // An Update that changes nothing raises no event.
            if (shouldPublishEvent)
            {
                // The entity's Dns and Ip go into the event's DNS and IP properties.
                PublishEvent(new DeviceUpdatedEvent(Id)
                {
                    FriendlyName = friendlyNameUpdate,
                    DeviceName = deviceNameUpdate,
                    DNS = dnsUpdate,
                    IP = ipUpdate,
                    DepartmentId = departmentIdUpdate,
                    AgentId= agentIdUpdate,
                    IsVncEnabled = isVncEnabled,
                });
            }
        }

        public void Delete()
        {
            // Repeated deletes return here, so only the first one raises DeviceDeletedEvent.
            if (Deleted)
            {
                return;
            }

            Deleted = true;

            PublishEvent(new DeviceDeletedEvent(Id));
        }
    }
}
