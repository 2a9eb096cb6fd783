/*
 * Registers every class in this assembly, non-public ones included, that is based on
 * IRestModelConverter<,> in the Windsor container with a scoped lifestyle.
 */
using System.Linq;
using Tallarel.Helpdesk.RestModelConverters.Categories;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.RestModelConverters.CastleWindsor
{
    public class RestModelConvertersInstaller : IWindsorInstaller
    {
        public virtual void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(Classes.FromThisAssembly().IncludeNonPublicTypes().BasedOn(typeof(IRestModelConverter<,>))
                .WithServiceSelect(
                    (type, types) => types.Where(t => t.IsInterface && t.IsGenericType &&
                                                      t.GetGenericTypeDefinition() == typeof(IRestModelConverter<,>)))
                .LifestyleScoped());
        }
    }
}
