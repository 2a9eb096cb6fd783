/*
 * Builds a container registered like the SecurityDashboard module's and checks that the
 * RestConverter and RestUpdateConverter facades route a conversion to the matching converter
 * class. Converters are picked up from this assembly by their open generic interfaces, and all
 * registrations are scoped, so each test resolves inside a container scope. NewNote and Note are
 * minimal REST and domain models for the two converters.
 */
using System;
using Castle.MicroKernel.Lifestyle;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.nVision.Web.RestApiHost;
using Xunit;
using SecurityDashboardConverter = Tallarel.SecurityDashboard.RestModelConverters.IRestModelConverter<object, object>;

namespace Tallarel.nVision.Web.Tests.RestApi
{
    public class NewNote
    {
        public string Text { get; set; }
    }

    public class Note
    {
        public Guid Id { get; set; }
        public string Text { get; set; }
    }

    internal class NewNoteConverter : Tallarel.SecurityDashboard.RestModelConverters.IRestModelConverter<NewNote, Note>
    {
        /// <summary>
        /// Trimming makes the converter's effect visible, showing that the facade reached this
        /// class.
        /// </summary>
        public Note Convert(NewNote restModel) => new Note { Text = restModel.Text.Trim() };
    }

    internal class NoteUpdateConverter : IRestUpdateModelConverter<NewNote, Note, Guid>
    {
        /// <summary>
        /// The key passed to the facade becomes the Note's Id.
        /// </summary>
        public Note Convert(Guid pkey, NewNote restModel) => new Note { Id = pkey, Text = restModel.Text };
    }

    /// <summary>
    /// The SecurityDashboard module's container: converters registered as its RestModelConverters
    /// installer registers them, the facades as its RestApiHost installer does.
    /// </summary>
    public class ConverterFacadeTests
    {
        private static WindsorContainer ModuleContainer()
        {
            var container = new WindsorContainer();
            // Components that depend on IWindsorContainer receive this same container.
            container.Register(Component.For<IWindsorContainer>().Instance(container));
            container.Register(
                Classes.FromThisAssembly().IncludeNonPublicTypes()
                    .BasedOn(typeof(SecurityDashboardConverter).GetGenericTypeDefinition()).WithServiceAllInterfaces().LifestyleScoped(),
                Classes.FromThisAssembly().IncludeNonPublicTypes()
                    .BasedOn(typeof(IRestUpdateModelConverter<,,>)).WithServiceAllInterfaces().LifestyleScoped(),
                Component.For<IConverterFacade>().ImplementedBy<RestConverter>().LifestyleScoped(),
                Component.For<IUpdateConverterFacade>().ImplementedBy<RestUpdateConverter>().LifestyleScoped());
            return container;
        }

        [Fact]
        public void FacadeConvertsThroughTheModuleConverter()
        {
            using (var container = ModuleContainer())
            using (container.BeginScope())
            {
                var note = container.Resolve<IConverterFacade>().Convert<NewNote, Note>(new NewNote { Text = " hello " });

                // " hello " arrives trimmed, so the conversion went through NewNoteConverter.
                Assert.Equal("hello", note.Text);
            }
        }

        [Fact]
        public void UpdateFacadeHandsTheKeyToTheConverter()
        {
            using (var container = ModuleContainer())
            using (container.BeginScope())
            {
                var id = Guid.NewGuid();

                var note = container.Resolve<IUpdateConverterFacade>().Convert<NewNote, Note, Guid>(id, new NewNote { Text = "x" });

                Assert.Equal(id, note.Id);
            }
        }
    }
}
