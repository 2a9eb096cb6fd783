/*
 * Holds a device keyed by an integer id, with an optional department id, an optional agent id and
 * a VNC flag, and compares devices by Id alone.
 */
using System;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Interoperability.DomainModel.Devices
{
    public class Device : IEntity<int>
    {
        public Device(int id, string name, int? departmentId, bool isVncEnabled, Guid? agentId)
        {
            Id = id;
            Name = name;
            Department_Id = departmentId;
            IsVncEnabled = isVncEnabled;
            AgentId = agentId;
            Deleted = false;
        }

        public Device()
        {
        }

        public Guid? AgentId { get; set; }
        public bool Deleted { get; set; }
        public int? Department_Id { get; set; }
        public int Id { get; set; }
        public bool IsVncEnabled { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Two devices with the same Id are equal even when Name or any other field differs. A null
        /// argument gives false, and so does a non-Device object passed through the object
        /// overload.
        /// </summary>
        public bool Equals(Device other)
        {
            if (other == null)
                return false;
            return Id == other.Id;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as Device);
        }

        /// <summary>
        /// Hashes only Id, so equal devices share a hash code; changing Id while a device is a
        /// dictionary key or set member makes it unfindable.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
