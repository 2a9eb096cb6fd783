/*
 * Builds a Windsor container that holds every class of the BusinessView presenter assembly based
 * on the open IPresenter<,> definition, each scoped and exposed under all its interfaces, plus the
 * Presenter class as IPresenterFacade. The facade is resolved inside a scope and asked to present
 * one type as another. One test checks that a List<SettingsEntry> comes out as
 * BussinessViewSettings. The other checks that a type pair with no presenter throws
 * ComponentNotFoundException.
 */
using System.Collections.Generic;
using Castle.MicroKernel;
using Castle.MicroKernel.Lifestyle;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Tallarel.BusinessView.RestModels.Resources.Settings;
using Tallarel.BusinessView.Settings;
using SettingsEntry = Tallarel.BusinessView.Settings.SettingsEntry;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.nVision.Web.RestApiHost;
using Xunit;
using BusinessViewPresenter = Tallarel.BusinessView.RestApi.Presentation.Presenters.IPresenter<object, object>;

namespace Tallarel.nVision.Web.Tests.RestApi
{
    /// <summary>
    /// The BusinessView module's container, registered as its RestApiHost installer registers
    /// presenters and the facade.
    /// </summary>
    public class PresenterFacadeTests
    {
        private static WindsorContainer ModuleContainer()
        {
            var container = new WindsorContainer();
            // Registers the container as itself, so components that take IWindsorContainer receive
            // this one.
            container.Register(Component.For<IWindsorContainer>().Instance(container));
            // Takes the open generic definition so BasedOn matches every closed IPresenter<TIn,
            // TOut> in that assembly.
            var presenterType = typeof(BusinessViewPresenter).GetGenericTypeDefinition();
            container.Register(
                Classes.FromAssembly(presenterType.Assembly).BasedOn(presenterType).WithServiceAllInterfaces().LifestyleScoped(),
                Component.For<IPresenterFacade>().ImplementedBy<Presenter>().LifestyleScoped());
            return container;
        }

        [Fact]
        public void FacadePresentsThroughTheModulePresenterAndItsInjectedPresenter()
        {
            using (var container = ModuleContainer())
            using (container.BeginScope())
            {
                var entries = new List<SettingsEntry>
                {
                    new SettingsEntry(SettingsKey.DataRetentionTime, 30),
                    new SettingsEntry(SettingsKey.ProductivityAlertEnabled, true)
                };

                var settings = container.Resolve<IPresenterFacade>().Present<List<SettingsEntry>, BussinessViewSettings>(entries);

                // The entries go in as DataRetentionTime then ProductivityAlertEnabled but come
                // out reversed. The order is set by the presenters, not by the input list.
                Assert.Equal(new[] { "ProductivityAlertEnabled", "DataRetentionTime" }, settings.Items.ConvertAll(i => i.Name));
                Assert.Equal(new object[] { true, 30 }, settings.Items.ConvertAll(i => i.Value));
            }
        }

        [Fact]
        public void PairOfTypesWithoutAPresenterIsNotFound()
        {
            using (var container = ModuleContainer())
            using (container.BeginScope())
            {
                var facade = container.Resolve<IPresenterFacade>();

                // No presenter takes a SettingsEntry to a string, so the facade's lookup fails.
                Assert.Throws<ComponentNotFoundException>(() => facade.Present<SettingsEntry, string>(new SettingsEntry(SettingsKey.DataRetentionTime, 30)));
            }
        }
    }
}
