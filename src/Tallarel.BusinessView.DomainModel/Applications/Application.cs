using Tallarel.nVision.Web.DomainCore;
using System;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using Tallarel.BusinessView.DomainModel.Activity;
using Tallarel.BusinessView.DomainModel.ActivityExceptions;
using Tallarel.BusinessView.DomainModel.Categories;

namespace Tallarel.BusinessView.DomainModel.Applications
{
    /// <summary>
    /// A distinct executable seen in activity data, identified by its version-information fields.
    /// </summary>
    public class Application : IEntity, IEntity<int>
    {
        public int Id { get; set; }

        /// <summary>
        /// The display name of the application.
        /// </summary>
        public string FriendlyName { get; set; }
        /// <summary>
        /// The original name of the executable that provided the data for this application.
        /// </summary>
        public string OriginalFileName { get; set; }
        /// <summary>
        /// The product name given in the version information.
        /// </summary>
        public string ProductName { get; set; }
        /// <summary>
        /// The company name given in the version information.
        /// </summary>
        public string Company { get; set; }

        /// <summary>
        /// Defaults to Neutral because Neutral is the zero value of the enum.
        /// </summary>
        public ProductivityLevel Productivity { get; set; }

        /// <summary>
        /// Null when the application has no category.
        /// </summary>
        public Guid? CategoryId { get; set; }
        public Category Category { get; set; }
        /// <summary>
        /// Null until activity for this application has been seen.
        /// </summary>
        public DateTime? FirstActivityDetectionDate { get; set; }

        /// <summary>
        /// Group-specific overrides for this application.
        /// </summary>
        public virtual ICollection<ApplicationActivityException> Exceptions { get; set; }

        public virtual ICollection<ApplicationDescription> Descriptions { get; set; }

        /// <summary>
        /// Hash of the icon image rather than the image itself.
        /// </summary>
        public string IconHash { get; set; }
    }
}
