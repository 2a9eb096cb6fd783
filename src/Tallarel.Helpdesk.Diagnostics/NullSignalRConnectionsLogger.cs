/*
 * Ignores every connection and group event and returns a newly constructed SignalRStatistics with
 * no properties set; the Installer uses it for NullConnectionsLogger.
 */
using Tallarel.Helpdesk.SignalR;

namespace Tallarel.Helpdesk.Diagnostics
{
  internal class NullSignalRConnectionsLogger : ISignalRConnectionsLogger
  {
    public void Connected(string connectionId)
    {
    }

    public void Disconnected(string connectionId)
    {
    }

    public void Subscribed(string connectionId, string groupName)
    {
    }

    public void Unsubscribed(string connectionId, string groupName)
    {
    }

    public SignalRStatistics Statistics()
    {
      return new SignalRStatistics();
    }
  }
}
