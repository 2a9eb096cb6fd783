using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Tallarel.BusinessView.DomainModel;

namespace Tallarel.BusinessView.RestModels.Website
{
    /// <summary>
    /// Partial update in which a null field means no change, except Id.
    /// </summary>
    public class WebsiteUpdate
    {
        /// <summary>
        ///     Website Id
        /// </summary>
        [Required]
        public int Id { get; set; }
        
        /// <summary>
        ///     The Friendly name of the application.
        /// </summary>
        public string FriendlyName { get; set; }
        
        /// <summary>
        ///     Productivity lLevelof the application.
        /// </summary>
        public ProductivityLevel? ProductivityType { get; set; }

        /// <summary>
        /// A null CategoryId cannot be told apart from leaving the category unchanged.
        /// </summary>
        public Guid? CategoryId { get; set; }
        public List<int> ExceptionIds { get; set; }
    }
}
