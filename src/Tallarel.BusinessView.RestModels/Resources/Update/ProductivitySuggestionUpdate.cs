using System.ComponentModel.DataAnnotations;
using Tallarel.BusinessView.DomainModel.ProductivitySuggestions;

namespace Tallarel.BusinessView.RestModels.Resources.Update
{
    /// <summary>
    /// Decision on one suggestion. RejectConflicted defaults to false when omitted, since Required
    /// does not catch a missing bool.
    /// </summary>
    public class ProductivitySuggestionUpdate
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
    }
}
