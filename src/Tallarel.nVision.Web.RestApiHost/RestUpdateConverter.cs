/*
 * Builds a domain model for an update from a key and a REST model: each call resolves
 * IRestUpdateModelConverter<TRestModel, TDomainModel, TPKey> from the container and hands it both,
 * returning its result.
 */
using Tallarel.nVision.Web.RestApi.Converters;
using Castle.Windsor;

namespace Tallarel.nVision.Web.RestApiHost
{

    public class RestUpdateConverter : IUpdateConverterFacade
    {
        private readonly IWindsorContainer _container;

        public RestUpdateConverter(IWindsorContainer container)
        {
            _container = container;
        }

        public TDomainModel Convert<TRestModel, TDomainModel, TPKey>(TPKey pkey, TRestModel convertible)
        {
            var converter = _container.Resolve<IRestUpdateModelConverter<TRestModel, TDomainModel, TPKey>>();
            return converter.Convert(pkey, convertible);
        }


    }
}
