using Tallarel.BusinessView.DomainModel.DTO.Users;

namespace Tallarel.BusinessView.RestModels.Resources.ProductivitySuggestions
{
    /// <summary>
    /// Full suggestion with both comments. ProcessingUser stays null until the suggestion is
    /// processed.
    /// </summary>
    public class ProductivitySuggestion : ProductivitySuggestionSimple
    {
        /// <summary>
        /// Gets or sets the comment of the requesting user.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets the processing user.
        /// </summary>
        public SimpleUser ProcessingUser { get; set; }

        /// <summary>
        /// Gets or sets the comment of the processing user
        /// </summary>
        public string ProcessingUserComment { get; set; }
    }
}
