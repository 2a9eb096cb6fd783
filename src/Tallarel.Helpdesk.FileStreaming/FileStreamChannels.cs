using System;
using System.Collections.Concurrent;

namespace Tallarel.Helpdesk.FileStreaming
{
    /// <summary>
    /// The open and recently ended transfers of the service, shared by every request.
    /// </summary>
    public class FileStreamChannels : ConcurrentDictionary<Guid, FileStreamChannel>
    {
    }
}
