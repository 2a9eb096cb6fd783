using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Tallarel.BusinessView.DomainModel;

namespace Tallarel.BusinessView.RestModels.Application
{
    /// <summary>
    /// Catalogue entry for an application or website. ProductivityType is this namespace's enum,
    /// chosen by full name because DomainModel is also imported.
    /// </summary>
    public class ApplicationModel
    {
        /// <summary>
        ///     Application Id
        /// </summary>
        [Required]
        public int Id { get; set; }

        /// <summary>
        ///     Application type
        /// </summary>
        [Required]
        public Resources.Applications.ApplicationType ApplicationType { get; set; }

        /// <summary>
        ///     The Friendly name of the application.
        /// </summary>
        [Required]
        public string FriendlyName { get; set; }

        /// <summary>
        ///     The product name of the application.
        /// </summary>
        [Required]
        public string ProductName { get; set; }


        /// <summary>
        ///     The original name of the application.
        /// </summary>
        [Required]
        public string FileName { get; set; }

        /// <summary>
        ///     Name of the creator of the application.
        /// </summary>
        [Required]
        public string CreatorName { get; set; }

        /// <summary>
        ///     Productivity level of the application.
        /// </summary>
        [Required]
        public Resources.Applications.ProductivityLevel ProductivityType { get; set; }

        /// <summary>
        ///     Category of application
        /// </summary>
        public Resources.Categories.Category Category { get; set; }

        /// <summary>
        ///     Does app have icon
        /// </summary>
        [Required]
        public bool HasIcon { get; set; }

        /// <summary>
        ///     Exceptions Ids of the application.
        /// </summary>
        public List<ActivityExceptions.ActivityExceptionGet> Exceptions { get; set; }

        /// <summary>
        /// Null when no detection date is known.
        /// </summary>
        public DateTime? DateOfDetect { get; set; }
    }
}
