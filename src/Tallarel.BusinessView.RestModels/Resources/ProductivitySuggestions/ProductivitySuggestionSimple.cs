using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.BusinessView.DomainModel.DTO.Users;
using Tallarel.BusinessView.RestModels.Resources.Applications;

namespace Tallarel.BusinessView.RestModels.Resources.ProductivitySuggestions
{
    /// <summary>
    /// Suggestion as listed. Status is a string here, while updates use the
    /// ProductivitySuggestionStatus enum. ProcessDateTime is null until a decision is made.
    /// </summary>
    public class ProductivitySuggestionSimple
    {
        /// <summary>
        /// Gets or sets whether this is a conflicted suggestion.
        /// </summary>
        [Required]
        public bool Conflicted { get; set; }

        /// <summary>
        /// Gets or sets the request datetime.
        /// </summary>
        [Required]
        public DateTime CreateDateTime { get; set; }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        [Required]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the requesting user.
        /// </summary>
        [Required]
        public SimpleUser Requester { get; set; }

        /// <summary>
        /// Gets or sets the decision datetime.
        /// </summary>
        public DateTime? ProcessDateTime { get; set; }

        /// <summary>
        /// Gets or sets the status of the suggestion
        /// </summary>
        [Required]
        public string Status { get; set; }

        /// <summary>
        /// The suggestion.
        /// </summary>
        [Required]
        public ProductivityLevel SuggestedProductivity { get; set; }

        /// <summary>
        /// The application.
        /// </summary>
        public Resources.Applications.Application Application { get; set; }
    }
}
