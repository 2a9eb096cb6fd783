/*
 * Event payload that carries one RemoteClient in a public, settable field.
 */
using System;

namespace Tallarel.Courier
{
    public class NewClientConnectedEventArgs : EventArgs
    {
        public RemoteClient RemoteClient;
    }
}
