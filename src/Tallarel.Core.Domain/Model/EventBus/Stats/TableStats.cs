/*
 * Identifies a database table by schema and name, with its estimated row count.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Core.Domain.Model.EventBus.Stats {
    public class TableStats {
        [Required]
        public long EstimatedRowCount { get; set; }
        [Required]
        public string SchemaName { get; set; }
        [Required]
        public string TableName { get; set; }
    }
}
