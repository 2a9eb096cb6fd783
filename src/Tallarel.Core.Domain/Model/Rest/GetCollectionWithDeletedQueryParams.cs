/*
 * Adds a flag to the collection query parameters that includes deleted items.
 */
namespace Tallarel.Core.Domain.Model.Rest {
    public class GetCollectionWithDeletedQueryParams : GetCollectionQueryParams {
        public bool IncludeDeleted { get; set; }
    }
}
