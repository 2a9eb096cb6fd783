/*
 * Aggregate event counts. Failed and Handled each count a subset of Total and may overlap.
 */
namespace Tallarel.BusinessView.Diagnostics
{
    public class ProcessingStatus
    {
        public int Failed { get; set; }

        public int Handled { get; set; }

        public int Total { get; set; }
    }
}
