/*
 * An activity exception for one application, holding the required application Id and a virtual
 * navigation property to the Application it refers to.
 */
using Tallarel.BusinessView.DomainModel.Applications;
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.DomainModel.ActivityExceptions
{
    using Application = Tallarel.BusinessView.DomainModel.Applications.Application;
    public class ApplicationActivityException: ActivityException
    {
        [Required]
        public int ApplicationId { get; set; }
        public virtual Application Application { get; set; }
    }
}
