/*
 * The three states a productivity suggestion can be in.
 */
namespace Tallarel.BusinessView.DomainModel.ProductivitySuggestions {
    public enum ProductivitySuggestionStatus {
        Waiting,
        Accepted,
        Rejected
    }
}
