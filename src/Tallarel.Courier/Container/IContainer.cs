using System;
using System.Collections.Generic;

namespace Tallarel.Courier.Container
{
    public interface IContainer : IServiceRegister, IServiceProvider
    {
        /// <summary>
        /// The service types registered for implementations derived from TService.
        /// </summary>
        IEnumerable<Type> GetHandlerTypes<TService>();
    }
}
