/*
 * Base entity for activity exceptions tied to a user group, keyed by Guid and stamped with a
 * creation time; subclasses add what the exception applies to.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.ActivityExceptions
{
    public abstract class ActivityException: IEntity, IEntity<Guid>
    {
        [Required]
        public Guid Id { get; set; }

        [Required]
        public int GroupId { get; set; }
        public virtual UserGroup Group { get; set; }

        [Required]
        public DateTime CreationDateTime { get; set; }
    }
}
