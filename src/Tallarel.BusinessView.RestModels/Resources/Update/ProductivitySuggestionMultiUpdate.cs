using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.BusinessView.DomainModel.ProductivitySuggestions;

namespace Tallarel.BusinessView.RestModels.Resources.Update
{
    /// <summary>
    /// Bulk decision that applies one Status and one Comment to every id in Ids. An empty array
    /// passes Required.
    /// </summary>
    public class ProductivitySuggestionMultiUpdate
    {
        [Required]
        public bool RejectConflicted { get; set; }

        /// <summary>
        /// Gets or sets the status of the suggestion
        /// </summary>
        [Required]
        public ProductivitySuggestionStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the comment of the processing user
        /// </summary>
        [Required]
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets the Ids of the suggestions to update
        /// </summary>
        [Required]
        public Guid[] Ids { get; set; }
    }
}
