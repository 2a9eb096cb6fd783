using System;
using System.Collections.Generic;
using System.Linq;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Tallarel.Core.App.Service.EventBus;
using Tallarel.Core.App.Service.Settings;
using Tallarel.Core.App.Service.Utils;
using Tallarel.Core.App.Service.Utils.Email;
using Tallarel.Core.App.Service.Utils.Translation;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Courier.Modules;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Interface.Settings;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.Core.Domain.Interface.Utils.Email;
using Tallarel.nVision.Web.DomainCore.CoreModels;

namespace Tallarel.Core.App
{
    /// <summary>
    /// Core services of one module container: its config and origin context, the nVision remote
    /// modules, settings, licence, translations and e-mail. The module names the implementations
    /// through the Type properties and adds its own registrations after base.Install.
    /// </summary>
    public abstract class Installer<TModuleConfig, TOriginContext, TOrigin, TUser> : IWindsorInstaller
        where TModuleConfig : ICoreModuleConfig
        where TOriginContext : OriginContext<TOrigin, TUser>
        where TOrigin : IOrigin<TUser>
        where TUser : CoreUser
    {
        private readonly List<IWindsorInstaller> _dependencies = new List<IWindsorInstaller>();

        /// <summary>
        /// Open generic IEmailGenerator&lt;&gt; implementation.
        /// </summary>
        public abstract Type EmailGeneratorType { get; }

        public abstract Type EmailRepositoryType { get; }

        /// <summary>
        /// Where the last settings read from nVision are kept; in memory unless the module keeps
        /// them in its database.
        /// </summary>
        public virtual Type CacheServiceType => typeof(MemoryCacheService);

        public abstract Type AuthenticationServiceType { get; }

        public virtual Type DomainEventSerializerType => typeof(DomainEventSerializer);

        /// <summary>
        /// Adds an installer that Install runs first.
        /// </summary>
        protected void AddDependency<TInstaller>() where TInstaller : IWindsorInstaller, new()
        {
            _dependencies.Add(new TInstaller());
        }

        public virtual void Install(IWindsorContainer container, IConfigurationStore store)
        {
            foreach (var dependency in _dependencies)
            {
                container.Install(dependency);
            }

            container.Register(
                Component.For(ServicesOf(typeof(TModuleConfig))).ImplementedBy<TModuleConfig>().LifestyleSingleton(),
                // One origin per scope: a request or job sets it, and everything it resolves reads
                // the same one.
                Component.For(ServicesOf(typeof(TOriginContext))).ImplementedBy<TOriginContext>().LifestyleScoped(),
                Component.For(typeof(IEmailGenerator<>)).ImplementedBy(EmailGeneratorType).LifestyleTransient(),
                // Scoped, so the unit of work sees what the generators queued in the same scope.
                Component.For<IEmailRepository>().ImplementedBy(EmailRepositoryType).LifestyleScoped(),
                Component.For<ICacheService>().ImplementedBy(CacheServiceType).LifestyleScoped(),
                Component.For(ServicesOf(AuthenticationServiceType)).ImplementedBy(AuthenticationServiceType).LifestyleScoped(),
                Component.For<IDomainEventSerializer>().ImplementedBy(DomainEventSerializerType).LifestyleTransient(),
                Component.For<INVisionSettingsService>().ImplementedBy<NVisionSettingsService>().LifestyleTransient(),
                Component.For<INVisionLicenseService>().ImplementedBy<NVisionLicenseService>().LifestyleTransient(),
                // Singleton, so each culture's translation file is read once.
                Component.For<ITranslationServiceProvider>().ImplementedBy<TranslationServiceProvider>().LifestyleSingleton(),
                Component.For<ITemplateProcessor>().ImplementedBy<TemplateProcessor>().LifestyleTransient());

            container.Install(new RazorTemplate.Installer());

            container.RegisterCourierModule<IUserRemoteModule>();
            container.RegisterCourierModule<IGroupRemoteModule>();
            container.RegisterCourierModule<IAuthenticationRemoteModule>();
            container.RegisterCourierModule<ILicenseRemoteModule>();
            container.RegisterCourierModule<ISettingsRemoteModule>();
            container.RegisterCourierModule<IEmailSenderRemoteModule>();
        }

        /// <summary>
        /// The type itself and every interface it implements.
        /// </summary>
        private static IEnumerable<Type> ServicesOf(Type type)
        {
            return new[] { type }.Concat(type.GetInterfaces());
        }
    }
}
