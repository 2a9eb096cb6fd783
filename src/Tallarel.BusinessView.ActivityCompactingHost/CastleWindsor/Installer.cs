/*
 * Registers the activity compacting host's services with a Castle Windsor container, mapping each
 * interface to the class that implements it. Most components are scoped, so they must be resolved
 * inside a Windsor scope and are shared only within that scope. Two components are singletons: the
 * host itself and the preprocessor settings cache, which keeps its loaded data for the life of the
 * container. Four classes are registered under the same merge-processing interface, so code that
 * resolves all implementations of that interface receives every one of them.
 */
using Tallarel.BusinessView.ActivityCompactingHost.Compacting;
using Tallarel.BusinessView.ActivityCompactingHost.Compacting.PreProcessing;
using Tallarel.BusinessView.ActivityCompactingHost.DictionaryBuilding;
using Tallarel.BusinessView.ActivityCompactingHost.Helpers;
using Tallarel.BusinessView.ActivityCompactingHost.Merging;
using Tallarel.BusinessView.ActivityCompactingHost.Status;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Websites;
using Castle.MicroKernel.Registration;
using Castle.Windsor;

namespace Tallarel.BusinessView.ActivityCompactingHost.CastleWindsor
{
    public class Installer : Castle.MicroKernel.Registration.IWindsorInstaller
    {
        /// <summary>
        /// Registration order matters only where one interface has several implementations;
        /// elsewhere each interface is registered once, so the order of these calls does not affect
        /// resolution.
        /// </summary>
        public void Install(IWindsorContainer container, Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store)
        {
            container.Register(
                Component.For<IApplicationDictionaryBuilder>().ImplementedBy<ApplicationDictionaryBuilder>().LifestyleScoped()
            );

            container.Register(
                Component.For<IWebsiteDictionaryBuilder>().ImplementedBy<WebsiteDictionaryBuilder>().LifestyleScoped()
            );

            // Each closed generic renderer is registered as a concrete component with no
            // interface, so consumers must depend on the exact closed type (application or website
            // activity) to receive it.
            container.Register(
                Component.For<ActivityTimeWindowsRenderer<RawFullApplicationActivity>>().LifestyleScoped()
            );

            container.Register(
                Component.For<ActivityTimeWindowsRenderer<RawFullWebsiteActivity>>().LifestyleScoped()
            );

            // As a singleton, the host is created once and reused for every resolution, unlike the
            // scoped services below.
            container.Register(
                Component.For<IActivityCompactingHost>().ImplementedBy<ActivityCompactingHost>().LifestyleSingleton()
            );

            // Concrete compacting services are registered as their own types, so constructors must
            // request the class itself rather than an interface.
            container.Register(
                Component.For<ApplicationCompactingService>().LifestyleScoped()
            );

            container.Register(
                Component.For<ApplicationDailyCompactingService>().LifestyleScoped()
            );

            container.Register(
                Component.For<IApplicationCompactingStrategy>().ImplementedBy<ApplicationCompactingStrategy>().LifestyleScoped()
            );

            container.Register(
                Component.For<WebsiteDailyCompactingService>().LifestyleScoped()
            );

            container.Register(
                Component.For<IWebsiteCompactingStrategy>().ImplementedBy<WebsiteCompactingStrategy>().LifestyleScoped()
            );

            container.Register(
                Component.For<WebsiteCompactingService>().LifestyleScoped()
            );

            container.Register(
                Component.For<IWebsiteFilter>().ImplementedBy<WebsiteFilter>().LifestyleScoped()
            );

            container.Register(
                Component.For<IApplicationWebsiteDurationHelper>().ImplementedBy<ApplicationWebsiteDurationHelper>().LifestyleScoped()
            );

            // The cache is a singleton while its manager and the preprocessor are scoped, so every
            // scope reads and refreshes the same shared instance; this is why the manager locks on
            // it.
            container.Register(
                Component.For<IActivityPreProcessorSettingsCache>().ImplementedBy<ActivityPreProcessorSettingsCache>().LifestyleSingleton()
            );

            container.Register(
                Component.For<IActivityPreProcessorSettingsCacheManager>().ImplementedBy<ActivityPreProcessorSettingsCacheManager>().LifestyleScoped()
            );

            container.Register(
                Component.For<IActivityPreProcessor>().ImplementedBy<ActivityPreProcessor>().LifestyleScoped()
            );

            container.Register(
                Component.For<IActivityMergingService>().ImplementedBy<ActivityMergingService>().LifestyleScoped()
            );

            // Four implementations share this interface; when it is resolved as a single
            // dependency, Windsor hands out the first registered one, here
            // UserApplicationActivityUnitsProcessingService, unless another is marked as the
            // default.
            container.Register(
                Component.For<IActivityMergeProcessingService>().ImplementedBy<UserApplicationActivityUnitsProcessingService>().LifestyleScoped()
            );

            container.Register(
                Component.For<IActivityMergeProcessingService>().ImplementedBy<UserDailyApplicationActivityUnitsProcessingService>().LifestyleScoped()
            );

            container.Register(
                Component.For<IActivityMergeProcessingService>().ImplementedBy<UserWebsiteActivityUnitsProcessingService>().LifestyleScoped()
            );

            container.Register(
                Component.For<IActivityMergeProcessingService>().ImplementedBy<UserDailyWebsiteActivityUnitsProcessingService>().LifestyleScoped()
            );

            container.Register(
                Component.For<IActivityImportStatusService>().ImplementedBy<ActivityImportStatusService>().LifestyleScoped()
            );

            container.Register(
                Component.For<IApplicationActivityBatchCompactingService>().ImplementedBy<ApplicationActivityBatchCompactingService>().LifestyleScoped()
            );

            container.Register(
                Component.For<IWebsiteActivityBatchCompactingService>().ImplementedBy<WebsiteActivityBatchCompactingService>().LifestyleScoped()
            );

            container.Register(
                Component.For<IPrivateActivityService>().ImplementedBy<PrivateActivityCompactingService>().LifestyleScoped()
            );
        }
    }
}
