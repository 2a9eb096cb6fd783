/*
 * A named category that applications and websites can belong to.
 */
using System;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.nVision.Web.DomainCore;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.DomainModel.Categories
{
    public class Category : IEntity, IEntity<Guid>
    {
        public Category()
        {
            // Each new Category gets a fresh Guid at construction, so Id is set before saving; a
            // loader can still overwrite it through the setter.
            this.Id = Guid.NewGuid();
        }
        [Required]
        public Guid Id { get; set; }
        [Required]
        public string Name { get; set; }
        public ICollection<Applications.Application> Applications { get; set; }

        public ICollection<Websites.Website> Websites { get; set; }

    }
}
