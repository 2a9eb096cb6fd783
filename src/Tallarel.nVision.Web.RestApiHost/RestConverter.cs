/*
 * Converts a REST model to a domain model by resolving IRestModelConverter<TRestModel,
 * TDomainModel> from the container on each call and returning what it produces; a pair with no
 * registered converter fails at resolution.
 */
using Tallarel.nVision.Web.RestApi.Converters;
using Castle.Windsor;

namespace Tallarel.nVision.Web.RestApiHost
{
    public class RestConverter : IConverterFacade
    {
        private readonly IWindsorContainer _container;

        public RestConverter(IWindsorContainer container)
        {
            _container = container;
        }

        public TDomainModel Convert<TRestModel, TDomainModel>(TRestModel convertable)
        {
            var converter = _container.Resolve<IRestModelConverter<TRestModel, TDomainModel>>();
            return converter.Convert(convertable);
        }

        
    }
}
