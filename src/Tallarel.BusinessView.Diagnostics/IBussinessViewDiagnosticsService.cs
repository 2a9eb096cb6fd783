/*
 * Declares three diagnostic queries: bus event totals, handler event totals and raw user activity
 * record status.
 */
using Tallarel.BusinessView.Diagnostics;

namespace Tallarel.BusinessView.Diagnostics
{
    public interface IBussinessViewDiagnosticsService
    {
        ProcessingStatus GetEventBusStatus();

        ProcessingStatus GetEventHandlersProcessing();

        RawUserActivityProcessingStatus GetRawUserActivityProcessingStatus();
    }
}
