/*
 * Entity row for the cache: one string value under a unique string key.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.DataContext.Cache
{
    public class CacheEntry
    {
        [Key]
        public string Id { get; set; }
        public string Value { get; set; }
    }
}
