/*
 * Registers every class in this assembly, non-public ones included, that implements
 * IRestModelConverter<,>, with a scoped lifestyle, so a converter is obtained by asking the
 * container for a closed converter interface.
 */
using System.Linq;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.MicroKernel.SubSystems.Conversion;
using Castle.Windsor;

namespace Tallarel.BusinessView.RestModelConverters.CastleWindsor
{
    public class Installer: IWindsorInstaller
    {
		
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                Classes.FromThisAssembly()
                    .IncludeNonPublicTypes()
                    .BasedOn(typeof (IRestModelConverter<,>))
                    .WithServiceSelect(
                        (type, types) => 
                                from t in types
                                   where t.IsInterface
                                   where t.IsGenericType
                                   where t.GetGenericTypeDefinition() == typeof(IRestModelConverter<,>)
                                 select t).LifestyleScoped());
        }
    }
}
