using System;
using System.ComponentModel.DataAnnotations;
using ProductivityLevel = Tallarel.BusinessView.RestModels.Resources.Applications.ProductivityLevel;

namespace Tallarel.BusinessView.RestModels.Resources.ProductivitySuggestions
{
    /// <summary>
    /// Several suggestions grouped for one application. LastCreateDateTime is the latest
    /// CreateDateTime among them. Status and ProcessedDateTime may be null while the group is
    /// undecided.
    /// </summary>
    public class ProductivitySuggestionMerged
    {
        /// <summary>
        /// Gets the last create datetime.
        /// </summary>
        [Required]
        public DateTime LastCreateDateTime { get; set; }

        /// <summary>
        /// Gets the merged suggestions.
        /// </summary>
        [Required]
        public ProductivitySuggestionSimple[] ProductivitySuggestions { get; set; }

        /// <summary>
        /// Gets the processed datetime.
        /// </summary>
        public DateTime? ProcessedDateTime { get; set; }

        /// <summary>
        /// Gets or sets the status of the suggestion
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Gets the suggestion.
        /// </summary>
        [Required]
        public ProductivityLevel SuggestedProductivity { get; set; }
        
        /// <summary>
        /// Fully qualified because the RestModels.Application namespace also exists.
        /// </summary>
        public Tallarel.BusinessView.RestModels.Resources.Applications.Application Application { get; set; }
    }
}
