/*
 * A string id paired with a string value for a cached item.
 */
namespace Tallarel.BusinessView.Domain.Model.Utils
{
    public class CacheEntry
    {
        public string Id { get; set; }

        public string Value { get; set; }
    }
}
