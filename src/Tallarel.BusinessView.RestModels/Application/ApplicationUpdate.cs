using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Tallarel.BusinessView.DomainModel;

namespace Tallarel.BusinessView.RestModels.Application
{
    /// <summary>
    /// Partial update. Null fields are left unchanged, and ProductivityType here comes from
    /// DomainModel.
    /// </summary>
    public class ApplicationUpdate
    {
        /// <summary>
        ///     Application Id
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
        ///     Category Id to update.
        /// </summary>
        public Guid? CategoryId { get; set; }

        /// <summary>
        ///     Exceptions Ids to update.
        /// </summary>
        public List<int> ExceptionIds { get; set; }
    }
}
