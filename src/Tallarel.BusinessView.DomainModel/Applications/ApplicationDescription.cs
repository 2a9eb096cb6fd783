/*
 * A Guid-keyed description text attached to an application by ApplicationId, with the time it was
 * added; an Application holds a collection of these.
 */
using Tallarel.nVision.Web.DomainCore;
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.DomainModel.Applications
{
    public class ApplicationDescription : IEntity, IEntity<Guid>
    {
        public Guid Id { get; set; }

        public int ApplicationId { get; set; }
        public Application Application { get; set; }

        public string Description { get; set; }

        public DateTime AddedDateTime { get; set; }
    }
}
