/*
 * Int-keyed website entity with a friendly name, host, productivity level, optional category,
 * optional first detection date, icon hash and a virtual collection of activity exceptions. Host
 * is the value that ActivityUnitKey copies for website activity units.
 */
namespace Tallarel.BusinessView.DomainModel.Websites
{
    using System;
    using System.Collections.Generic;
    using nVision.Web.DomainCore;
    using DomainModel.ActivityExceptions;
    using DomainModel.Categories;

    public class Website : IEntity<int>
    {
        public int Id { get; set; }
        public string FriendlyName { get; set; }
        public string Host { get; set; }
        public ProductivityLevel Productivity { get; set; }
        public Guid? CategoryId { get; set; }
        public Category Category { get; set; }
        public DateTime? FirstActivityDetectionDate { get; set; }
        public virtual ICollection<WebsiteActivityException> Exceptions { get; set; }
        public string IconHash { get; set; }
    }
}
