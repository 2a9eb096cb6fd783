/*
 * The estimated row count of one database table, given by schema and name.
 */
namespace Tallarel.Helpdesk.EventBus.Statistics
{
    public class TableStats
    {
        public string SchemaName { get; set; }

        public string TableName { get; set; }

        public long EstimatedRowCount { get; set; }
    }
}
