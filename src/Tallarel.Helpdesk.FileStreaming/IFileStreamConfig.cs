using System;

namespace Tallarel.Helpdesk.FileStreaming
{
    /// <summary>
    /// Timeouts of the Helpdesk file transfers, as the service's Helpdesk configuration reads them.
    /// </summary>
    public interface IFileStreamConfig
    {
        TimeSpan FileStreamTimeout { get; }

        TimeSpan TimeToLiveOfFinishedTransfers { get; }
    }
}
