using System;
using System.Collections.Generic;

namespace Tallarel.Courier.Container
{
    /// <summary>
    /// Registrations return the register so they can be chained; the first registration of a
    /// service wins.
    /// </summary>
    public interface IServiceRegister
    {
        IServiceRegister Register<TService>(Func<IServiceProvider, TService> serviceCreator)
            where TService : class;

        IServiceRegister Register<TService, TImplementation>()
            where TService : class
            where TImplementation : class, TService;

        IServiceRegister Register(IEnumerable<Type> services, Type implementation);
    }
}
