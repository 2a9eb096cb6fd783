/*
 * A Windsor installer that registers the service type given at construction against the given
 * implementation type, with a scoped lifestyle.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using System;


namespace Tallarel.Core.App.Helper.Installer
{
    public class DynamicTypeInstaller : IWindsorInstaller
    {
        private readonly Type _genericInterface;
        private readonly Type _genericImplementation;

        public DynamicTypeInstaller(Type genericInterface, Type genericImplementation)
        {
            _genericInterface = genericInterface;
            _genericImplementation = genericImplementation;
        }

        public void Install(
            IWindsorContainer container,
            IConfigurationStore store)
        {
            // LifestyleScoped means that resolving this component needs an active scope, such as
            // the one opened by BeginScope in RunInScope.
            container.Register(
               Component.For(_genericInterface)
                   .ImplementedBy(_genericImplementation)
                   .LifestyleScoped());
        }
    }
}
