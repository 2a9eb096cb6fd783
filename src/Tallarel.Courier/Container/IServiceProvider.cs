using System;

namespace Tallarel.Courier.Container
{
    public interface IServiceProvider
    {
        TService Resolve<TService>()
            where TService : class;

        /// <summary>
        /// Resolves the service registered as serviceType, seen as a TService.
        /// </summary>
        TService Resolve<TService>(Type serviceType)
            where TService : class;
    }
}
