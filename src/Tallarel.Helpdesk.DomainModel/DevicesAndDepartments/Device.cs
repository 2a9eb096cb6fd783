/*
 * Describes a device by id, name, owning Department, VNC flag and an optional agent Guid, and
 * defines equality by Id alone.
 */
using System;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.DevicesAndDepartments
{
    public class Device : IEntity<int>, IEquatable<Device>
    {
        public Device(int id, string name, Department department, bool isVncEnabled, Guid? agentId)
        {
            Id = id;
            Name = name;
            Department = department;
            IsVncEnabled = isVncEnabled;
            AgentId = agentId;
            Deleted = false;
        }

        public Device()
        {
        }

        public Guid? AgentId { get; set; }

        public bool Deleted { get; set; }

        public virtual Department Department { get; set; }

        public int Id { get; set; }

        public bool IsVncEnabled { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Compares only Id, so two instances with different names or departments but the same Id
        /// are equal; a null other gives false.
        /// </summary>
        public bool Equals(Device other)
        {
            if (other == null) return false;

            return Id == other.Id;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Device);
        }

        /// <summary>
        /// Hashes Id only, which matches Equals, so devices that compare equal also produce the
        /// same hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
