/*
 * Castle DynamicProxy interceptor that is also host-disposable. It raises parameterless events
 * when a client connects or disconnects.
 */
using System;
using Tallarel.nVision.Web.DomainCore.Host;
using Castle.DynamicProxy;

namespace Tallarel.Core.Domain.Interface.Courier
{
    public interface ICourierApiInterceptor : IInterceptor, IHostDisposable
    {
        event Action ClientDisconnected;

        event Action NewClientConnected;
    }
}
