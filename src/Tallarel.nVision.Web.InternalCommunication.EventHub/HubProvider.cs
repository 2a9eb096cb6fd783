/*
 * Dispatches requests to handler types kept in one static list that Register fills, UnRegister
 * prunes and Get searches; every access to the list holds a lock on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response;

namespace Tallarel.nVision.Web.InternalCommunication.EventHub
{
    public static class HubProvider
    {
        private static readonly List<Type> HandlerTypeRegistration;

        static HubProvider()
        {
            HandlerTypeRegistration = new List<Type>();
        }

        public static IResponse Get<T>(T request) where T : class, IRequest
        {
            var requestType = request.GetType();
            // Uses the request's runtime type, so a subclass request needs a handler registered
            // for that subclass.
            var handlerInterfaceType = typeof(IHandle<>).MakeGenericType(requestType);
            Type handlerType;
            lock (HandlerTypeRegistration)
            {
                // Single throws unless exactly one registered type implements that handler
                // interface.
                handlerType = HandlerTypeRegistration.Single(registration => handlerInterfaceType.IsAssignableFrom(registration));
            }
            // A new handler is made on every call, through its public parameterless constructor,
            // after the lock is released.
            var handler = (IHandle<T>) Activator.CreateInstance(handlerType);
            return handler.Handle(request);
        }

        public static void Register<T>(Type typeOfHandler) where T : class, IRequest
        {
            lock (HandlerTypeRegistration)
            {
                // Types that fail the interface check or are already listed are skipped without
                // error.
                if (typeOfHandler.GetInterfaces().Any(type => type.IsAssignableFrom(typeof(IHandle<T>))) &&
                    HandlerTypeRegistration.All(h => h != typeOfHandler))
                {
                    HandlerTypeRegistration.Add(typeOfHandler);
                }
            }
        }

        public static void UnRegister(Type typeOfRequest)
        {
            lock (HandlerTypeRegistration)
            {
                // Leaves the list unchanged if the type is not in it.
                HandlerTypeRegistration.Remove(typeOfRequest);
            }
        }
    }
}
