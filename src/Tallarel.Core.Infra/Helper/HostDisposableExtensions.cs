/*
 * Resolves a host from the Windsor container, starts it, and records it in a caller-owned list so
 * the caller can stop or dispose it later. A companion helper adds a disposable only when it is
 * non-null.
 */
using Tallarel.nVision.Web.DomainCore.Host;
using Castle.MicroKernel;
using Castle.Windsor;
using System;
using System.Collections.Generic;

namespace Tallarel.Core.Infra.Helper
{
    public static class HostDisposableExtensions
    {
        /// <summary>
        /// When arguments are null, null is passed on to Resolve. Start runs before Add, so a host
        /// whose Start throws never enters the list.
        /// </summary>
        public static THostDisposable AddAndStart<THostDisposable>(this List<IHostDisposable> hostDisposables, IWindsorContainer container, Arguments? arguments = null) where THostDisposable : IHostDisposable
        {
            THostDisposable hostDisposable = container.Resolve<THostDisposable>(arguments!);
            hostDisposable.Start();
            hostDisposables.Add(hostDisposable);

            return hostDisposable;
        }

        /// <summary>
        /// Same resolve, start and add order as above, without arguments and without returning the
        /// instance.
        /// </summary>
        public static void AddAndStart<TTaskHostDisposable>(this List<ITaskHostDisposable> taskHostDisposables, IWindsorContainer container) where TTaskHostDisposable : ITaskHostDisposable
        {
            TTaskHostDisposable taskHostDisposable = container.Resolve<TTaskHostDisposable>();
            taskHostDisposable.Start();
            taskHostDisposables.Add(taskHostDisposable);
        }

        public static void AddIfNotNull(this List<IDisposable> disposables, IDisposable disposable)
        {
            if(disposable != null)
            {
                disposables.Add(disposable);
            }
        }
    }
}
