/*
 * Base for hosts that set up ASP.NET Web API on an OWIN app builder with a Castle Windsor
 * container. Subclasses implement Configure and call ConfigureServices to swap the default Web API
 * services for container-backed ones. The container and the NVisionWebServices value are fixed at
 * construction and shared with the logger that ConfigureServices builds.
 */
#region Using Directives

using System.Web.Http;
using System.Web.Http.Dispatcher;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.nVision.Web.Diagnostics;
using Tallarel.nVision.Web.RestApiHost.Exceptions;
using Castle.Windsor;
using Owin;

#endregion

namespace Tallarel.nVision.Web.RestApiHost.Bootstrapper
{
    public abstract class WindsorWebApiBootstrapper
    {
        protected readonly IWindsorContainer _container;
        protected readonly NVisionWebServices _module;

        protected WindsorWebApiBootstrapper(IWindsorContainer container, NVisionWebServices module)
        {
            _container = container;
            _module = module;
        }

        public abstract void Configure(IAppBuilder app, bool developmentMode);

        protected void ConfigureServices(IWindsorContainer container, HttpConfiguration config, bool developmentMode)
        {
            // The type resolver must already be registered in the container argument, or Resolve
            // throws and no service is replaced.
            config.Services.Replace(typeof(IHttpControllerTypeResolver), container.Resolve<IHttpControllerTypeResolver>());
            config.Services.Replace(typeof(IHttpControllerActivator), new WindsorWebApiControllerActivator());
            // IRestLogger comes from the _container field, not from the container argument, so the
            // two can differ if a caller passes another container.
            config.Services.Replace(typeof(System.Web.Http.ExceptionHandling.IExceptionLogger), new ExceptionLogger(_container.Resolve<IRestLogger>(), _module));
            // developmentMode decides whether error responses carry the detailed development
            // model.
            config.Services.Replace(typeof(System.Web.Http.ExceptionHandling.IExceptionHandler), new ExceptionHandler(developmentMode));
        }
    }
}
