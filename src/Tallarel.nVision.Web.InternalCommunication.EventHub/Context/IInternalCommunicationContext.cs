/*
 * Contract for a disposable scope that resolves services of any requested type.
 */
using System;

namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Context
{
    public interface IInternalCommunicationContext : IDisposable
    {
        T Resolve<T>();
    }
}
