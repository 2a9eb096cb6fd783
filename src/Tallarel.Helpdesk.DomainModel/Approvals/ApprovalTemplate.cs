/*
 * Defines an approval template with a name, a path type, a creator, a last-update time, and its
 * positions and linked categories. Each ApprovalTemplatePosition points back to its template
 * through both the key and the navigation property.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.DomainModel.Approvals
{
    public class ApprovalTemplate : IEntity<Guid>
    {
        /// <summary>
        /// A null id draws a fresh Guid, so callers can either pass an existing key or let a new
        /// one be made.
        /// </summary>
        public ApprovalTemplate(Guid? id)
        {
            this.Id = id ?? Guid.NewGuid();
        }

        public ApprovalTemplate()
        { }

        public Guid Id { get; set; }
        public string Name { get; set; }
        public ApprovalPathTypeEnum ApprovalPathType { get; set; }
        public virtual User Creator { get; set; }
        public DateTime LastUpdate { get; set; }
        public virtual ICollection<ApprovalTemplatePosition> Positions { get; set; }
        public virtual ICollection<Category> Categories { get; set; }
    }

    public class ApprovalTemplatePosition : ApprovalTemplatePositionBase
    {
        public Guid ApprovalTemplateId { get; set; }
        public virtual ApprovalTemplate ApprovalTemplate { get; set; }
        public string Hint { get; set; }
    }

    /// <summary>
    /// Values start at 1 on a byte backing type, so a zero value matches neither member.
    /// </summary>
    public enum ApprovalPathTypeEnum : byte
    {
        All = 1,
        Specified = 2
    }

    public enum PositionEmptyUserTypeEnum : byte
    {
        User = 1,
        Support = 2,
        AutoAssignSupervisor = 3
    }
}
