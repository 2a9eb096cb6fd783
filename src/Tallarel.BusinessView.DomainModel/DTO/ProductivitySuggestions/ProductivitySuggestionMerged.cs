/*
 * Bundles several ProductivitySuggestion objects for one unified application under a shared
 * suggested level, status, latest creation time, optional processing time and conflict flag.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.ProductivitySuggestions;
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.DomainModel.DTO.ProductivitySuggestions {
    public class ProductivitySuggestionMerged {
        public UnifiedApplication Application { get; set; }
        public ProductivityLevel SuggestedProductivity { get; set; }
        public DateTime LastCreateDateTime { get; set; }
        public ProductivitySuggestionStatus Status { get; set; }

        public DateTime? ProcessDateTime { get; set; }

        /// <summary>
        /// The individual suggestions this merged entry stands for.
        /// </summary>
        public ProductivitySuggestion[] ProductivitySuggestions { get; set; }

        public bool Conflicted { get; set; }
    }
}
