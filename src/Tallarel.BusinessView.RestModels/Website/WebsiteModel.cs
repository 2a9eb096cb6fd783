/*
 * Full view of a tracked website. Id, Address and Title identify it. FriendlyName and
 * ProductivityType match fields in WebsiteUpdate, and Category and Exceptions list what is
 * assigned to it.
 */
using System;
using System.Collections.Generic;
using Tallarel.BusinessView.RestModels.ActivityExceptions;
using Tallarel.BusinessView.RestModels.Resources.Applications;
using Tallarel.BusinessView.RestModels.Resources.Categories;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.RestModels.Website
{
    public class WebsiteModel
    {
        /// <summary>
        /// Integer id, matched by WebsiteUpdate.Id when editing.
        /// </summary>
        [Required]
        public int Id { get; set; }

        /// <summary>
        /// The site address, kept apart from the user-facing FriendlyName.
        /// </summary>
        [Required]
        public string Address { get; set; }

        [Required]
        public string Title { get; set; }

        /// <summary>
        ///     The Friendly name of the application.
        /// </summary>
        [Required]
        public string FriendlyName { get; set; }
        
        /// <summary>
        ///     Application type
        /// </summary>
        [Required]
        public ApplicationType ApplicationType { get; set; }

        /// <summary>
        ///     Does app have icon
        /// </summary>
        [Required]
        public bool HasIcon { get; set; }

        /// <summary>
        ///     Productivity lLevelof the application.
        /// </summary>
        [Required]
        public ProductivityLevel ProductivityType { get; set; }

        public DateTime? DateOfDetect { get; set; }
        /// <summary>
        /// Not marked required, unlike most fields above, so a website may have no category.
        /// </summary>
        public Category Category { get; set; }
        /// <summary>
        /// Exceptions as id and name pairs. WebsiteUpdate sends back only their integer ids in
        /// ExceptionIds.
        /// </summary>
        public List<ActivityExceptionGet> Exceptions { get; set; }
    }
}
