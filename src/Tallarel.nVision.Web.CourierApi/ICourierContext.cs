/*
 * Defines a disposable context that hands out instances of a requested type.
 */
using System;

namespace Tallarel.nVision.Web.CourierApi
{
    public interface ICourierContext : IDisposable
    {
        T Resolve<T>();
    }
}
