/*
 * Holds an optional id range and a count of raw activity records not yet processed.
 */
namespace Tallarel.BusinessView.Domain.Model.RawActivity
{
    public class ProcessingStatus
    {
        public int? MinId { get; set; }

        public int? MaxId { get; set; }

        public int TotalRecordsUnprocessed { get; set; }
    }
}
