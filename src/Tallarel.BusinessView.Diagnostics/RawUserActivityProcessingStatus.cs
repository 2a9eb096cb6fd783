/*
 * Combines the minimum and maximum record ids and unprocessed counts for application and website
 * raw activity. The id bounds are nullable int, while the unprocessed counts are plain int.
 */
namespace Tallarel.BusinessView.Diagnostics
{
    public class RawUserActivityProcessingStatus
    {
        public int? ApplicationActivityRecordsMaxId { get; set; }

        public int? ApplicationActivityRecordsMinId { get; set; }

        public int ApplicationActivityRecordsUnprocessedCount { get; set; }

        public int? WebsiteActivityRecordsMaxId { get; set; }

        public int? WebsiteActivityRecordsMinId { get; set; }

        public int WebsiteActivityRecordsUnprocessedCount { get; set; }
    }
}
