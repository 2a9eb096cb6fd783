/*
 * Creates each Web API controller by resolving it from the container attached to the request. It
 * also schedules the controller's release back to that same container for when the request is
 * disposed.
 */
#region Using Directives

using System;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Dispatcher;
using Tallarel.nVision.Web.RestApi.Extensions;
using Castle.Windsor;

#endregion

namespace Tallarel.nVision.Web.RestApiHost.Bootstrapper
{
    public class WindsorWebApiControllerActivator : IHttpControllerActivator
    {
        public IHttpController Create(HttpRequestMessage request, HttpControllerDescriptor controllerDescriptor, Type controllerType)
        {
            var container = request.GetContainer();
            var controller = (IHttpController)container.Resolve(controllerType);

            // Release adapts the release call to IDisposable so the request's dispose list can run
            // it. Without this, the container would keep tracking each resolved controller.
            request.RegisterForDispose(new Release(() => container.Release(controller)));

            return controller;
        }

        private class Release : IDisposable
        {
            private readonly Action _release;

            public Release(Action release)
            {
                _release = release;
            }

            public void Dispose()
            {
                _release();
            }
        }
    }
}
