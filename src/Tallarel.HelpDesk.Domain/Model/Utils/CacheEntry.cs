/*
 * String key and string value of a cached item.
 */
namespace Tallarel.HelpDesk.Domain.Model.Utils;

public class CacheEntry
{
    public string Id { get; set; }

    public string Value { get; set; }
}
