/*
 * A requester's suggested productivity level for a unified application, with a comment and a
 * Waiting, Accepted or Rejected status, plus the processing user, an optional processing time and
 * that user's comment.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.ProductivitySuggestions;
using Tallarel.BusinessView.DomainModel.Users;
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.DomainModel.DTO.ProductivitySuggestions {
    public class ProductivitySuggestion {
        [Required]
        public Guid Id { get; set; }
        public UnifiedApplication Application { get; set; }
        public virtual User Requester { get; set; }
        [Required]
        public ProductivityLevel SuggestedProductivity { get; set; }
        public string Comment { get; set; }
        [Required]
        public DateTime CreationDateTime { get; set; }
        [Required]
        public ProductivitySuggestionStatus Status { get; set; }

        public virtual User ProcessingUser { get; set; }

        public DateTime? ProcessingDateTime {
            get;
            set;
        }

        public string ProcessingUserComment { get; set; }

        /// <summary>
        /// A required flag; ProductivitySuggestionMerged carries the same Conflicted flag alongside
        /// an array of these suggestions.
        /// </summary>
        [Required]
        public bool Conflicted { get; set; }
    }
}
