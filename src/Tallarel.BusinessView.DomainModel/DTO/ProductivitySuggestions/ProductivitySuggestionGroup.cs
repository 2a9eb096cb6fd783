/*
 * Describes suggestions for one unified application: its Id, object and type, the suggested
 * productivity level, the status, the latest creation time and an optional processing time.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.ProductivitySuggestions;
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.DomainModel.DTO.ProductivitySuggestions
{
    public class ProductivitySuggestionGroup
    {
        [Required]
        public int ApplicationId { get; set; }
        [Required]
        public UnifiedApplication Application { get; set; }
        /// <summary>
        /// Needed with ApplicationId because an application and a website may share the same int
        /// Id.
        /// </summary>
        [Required]
        public UnifiedApplicationType ApplicationType { get; set; }
        [Required]
        public ProductivityLevel SuggestedProductivity { get; set; }
        [Required]
        public ProductivitySuggestionStatus Status { get; set; }
        [Required]
        public DateTime LastCreateDateTime { get; set; }
        public DateTime? ProcessDateTime { get; set; }
    }
}
