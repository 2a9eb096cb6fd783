/*
 * Runs the whole service under Topshelf. The constructor reads configuration and builds one
 * Windsor container per module, Start brings the active modules up, and Stop tears everything
 * down. Which modules start depends on three active flags plus ConnectPro mode, which turns
 * Helpdesk off but still migrates its database, sets its courier context and serves its HTTP
 * module. Start keeps a fixed order: migrate databases, register internal handlers, open the
 * courier API, initialize databases, start schedulers, start the HTTP host, then start background
 * hosts. Started hosts are recorded in two lists that StopService drains, and startup socket or
 * listener failures end the process with a numeric exit code.
 */
using Tallarel.Core.DataContext;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Courier;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.Core.Infra.Helper;
using Tallarel.Helpdesk.Courier.DomainEvents;
using Tallarel.Helpdesk.CourierApi;
using Tallarel.Helpdesk.ReportsGeneratorHost;
using Tallarel.Helpdesk.ServiceLevelAgreements.Schedulers;
using Tallarel.HelpDesk.Infra;
using Tallarel.HelpDesk.Domain;
using Tallarel.Interoperability.DataContext;
using Tallarel.nVision.Web.Configuration;
using Config = Tallarel.nVision.Web.Configuration.Config;
using Tallarel.nVision.Web.DomainCore.Host;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.nVision.Web.HttpHost;
using Tallarel.nVision.Web.Scheduler;
using Castle.MicroKernel.Lifestyle;
using Castle.Windsor;
using System;
using Tallarel.Helpdesk.Users.DomainEvents;
using System.Reflection;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using System.IO;
using Castle.MicroKernel;
using Topshelf;

namespace Tallarel.nVision.Web
{
    class nVisionWebService : ServiceControl
    {
        /// <summary>
        /// Win32 error code compared with HttpListenerException.ErrorCode; in both start helpers a
        /// match exits with code 201.
        /// </summary>
        private const int HTTP_LISTENER_ACCESS_DENIED = 5;
        private readonly Config _config;
        private readonly bool _isBvActive;
        private readonly bool _isHdActive;
        private readonly bool _isSdActive;
        private readonly bool _connectProMode;

        /// <summary>
        /// Filled by AddAndStart and the StartHosts helpers during Start. StopService stops each
        /// entry and waits on the threads (hosts) or tasks (task hosts) that its Stop returns.
        /// </summary>
        private readonly List<IHostDisposable> _hostDisposables = new List<IHostDisposable>();
        private readonly List<ITaskHostDisposable> _taskHostDisposables = new List<ITaskHostDisposable>();

        /// <summary>
        /// Created in the constructor for every module, active or not; StopService takes them, sets
        /// the fields to null and disposes them.
        /// </summary>
        IWindsorContainer _businessViewContainer;
        IWindsorContainer _courierContainer;
        IWindsorContainer _helpDeskContainer;
        IWindsorContainer _interoperabilityContainer;
        IWindsorContainer _securityDashboardContainer;

        HttpHost.HttpHost _httpHost;

        /// <summary>
        /// Config is resolved from a separate configuration container. The flags use == true, so a
        /// null NVisionActiveModules leaves every module off, and Helpdesk is forced off in
        /// ConnectPro mode. The courier container is built first because the other four are created
        /// from it.
        /// </summary>
        public nVisionWebService()
        {
            var configContainer = ContainerFactory.CreateConfigurationContainer();
            _config = configContainer.Resolve<Config>();

            _connectProMode = _config.ConnectProMode;
            _isHdActive = !_connectProMode && _config.NVisionActiveModules?
				.IsModuleActiveInApp(NVisionActiveModules.Helpdesk) == true;
            _isBvActive = _config.NVisionActiveModules?
				.IsModuleActiveInApp(NVisionActiveModules.BusinessView) == true;
            _isSdActive = _config.NVisionActiveModules?
				.IsModuleActiveInApp(NVisionActiveModules.SecurityDashboard) == true;

            _courierContainer = ContainerFactory.CreateCourierContainer();
            _helpDeskContainer = ContainerFactory.CreateHelpDeskContainer(_courierContainer, _connectProMode);
            _businessViewContainer = ContainerFactory.CreateBusinessViewContainer(_courierContainer);
            _securityDashboardContainer = ContainerFactory.CreateSecurityDashboardContainer(_courierContainer);
            _interoperabilityContainer = ContainerFactory.CreateServiceContainer(_courierContainer);
        }

        /// <summary>
        /// Returns true only after every step finishes. A failure while starting the courier API or
        /// the HTTP host exits the process instead of returning.
        /// </summary>
        public bool Start(HostControl hostControl)
        {
            NLog.LogManager.GetCurrentClassLogger().Info("Tallarel nVision Web starting with modules: " + 
                (_connectProMode ? "ConnectPro" : _isHdActive ? "HelpDesk" : "") + " " +
                (_isBvActive ? "SmartTime" : "") + " " +
                (_isSdActive ? "AdminCenter" : ""));

            // Starts unsignalled, so the loop runs until Set is called near the end of Start.
            var requestAdditionalTimeEvent = new EventWaitHandle(false, EventResetMode.AutoReset);
            // Until the event is set, asks the host for StartTimeout more time every 10 seconds,
            // so long migrations and startup do not exceed the service start timeout.
            var requestAdditionalTimeTask = Task.Run((Action)(() =>
            {
                while (!requestAdditionalTimeEvent.WaitOne(TimeSpan.FromSeconds(10)))
                {
                    hostControl.RequestAdditionalTime(_config.StartTimeout);
                }
            }));

            // Interoperability migrations always run; the others follow the same flags as
            // initialization below. Any migration exception propagates out of Start.
            if (_config.ApplyPendingMigrationsOnStart)
            {
                MigrateDatabase<MigrationService>(_interoperabilityContainer);

                if (_connectProMode || _isHdActive)
                {
                    MigrateDatabase<MigrationServiceBase>(_helpDeskContainer);
                }

                if (_isBvActive)
                {
                    MigrateDatabase<Tallarel.BusinessView.DataContext.MigrationService>(_businessViewContainer);
                }

                if (_isSdActive)
                {
                    MigrateDatabase<Tallarel.SecurityDashboard.DataContext.MigrationService>(_securityDashboardContainer);
                }
            }

            // Contexts and hub handlers are registered before the courier API starts listening and
            // before any scheduler or host runs.
            RegisterInternalCommunication();

            TryStartCourierApi();
	    // Initialization covers the same databases as migration but runs whether or not
	    // ApplyPendingMigrationsOnStart is set.
	    InitializeDatabase<MigrationService>(_interoperabilityContainer);
            if (_connectProMode || _isHdActive)
            {
                InitializeDatabase<MigrationServiceBase>(_helpDeskContainer);
            }

            if (_isBvActive)
            {
                InitializeDatabase<Tallarel.BusinessView.DataContext.MigrationService>(_businessViewContainer);
            }

            if (_isSdActive)
            {
                InitializeDatabase<Tallarel.SecurityDashboard.DataContext.MigrationService>(_securityDashboardContainer);
            }

            if (_isHdActive)
            {
                // Helpdesk only, never ConnectPro. The DB scheduler starts before SLA jobs are
                // rescheduled, and the reports generator and in-memory scheduler start after that.
                _taskHostDisposables.AddAndStart<Tallarel.Helpdesk.Scheduler.IDBSchedulerService>(_helpDeskContainer);
                RescheduleQuartzJobs();
                _taskHostDisposables.AddAndStart<IReportsGeneratorHost>(_helpDeskContainer);
                _taskHostDisposables.AddAndStart<InMemorySchedulerService>(_helpDeskContainer);
            }

            if (_isBvActive)
            {
                // Scheduler initialization is resolved inside a scope, so its scoped components
                // are released before the BusinessView DB scheduler starts.
                using (_businessViewContainer.BeginScope())
                {
                    var schedulerInitializationService = _businessViewContainer.Resolve<Tallarel.BusinessView.Application.Scheduler.ISchedulerInitializationService>();
                    schedulerInitializationService.Initialize();
                }
                _taskHostDisposables.AddAndStart<Tallarel.BusinessView.Scheduler.IDBSchedulerService>(_businessViewContainer);
                _hostDisposables.AddAndStart<Tallarel.BusinessView.ActivityCompactingHost.IActivityCompactingHost>(_businessViewContainer);
            }

            // The service module is always added first, so the list is never empty. With
            // RestApiPath "/api", service is served at "/api/service", BusinessView at "/api/st",
            // SecurityDashboard at "/api/ac" and Helpdesk at "/api" itself.
            var modules = new List<IModuleConfig>
            {
                new ModuleConfig
                {
                    ModuleName = nVisionWebModule.Service,
                    RestApiPath = $"{_config.RestApiPath}/service",
                    Container = _interoperabilityContainer,
                    IsWSServerSupported = false,
                }
            };

            if (_isBvActive)
            {
                modules.Add(
                new ModuleConfig
                {
                    ModuleName = nVisionWebModule.BusinessView,
                    RestApiPath = $"{_config.RestApiPath}/st",
                    Container = _businessViewContainer,
                    IsWSServerSupported = false,
                });
            }

            if (_isSdActive)
            {
                modules.Add(
                new ModuleConfig
                {
                    ModuleName = nVisionWebModule.SecurityDashboard,
                    RestApiPath = $"{_config.RestApiPath}/ac",
                    Container = _securityDashboardContainer,
                    IsWSServerSupported = false,
                });
            }

            if (_isHdActive || _connectProMode)
            {
                // The Helpdesk module is served in ConnectPro mode too, but it gets WS server
                // support only outside ConnectPro mode.
                modules.Add(
                new ModuleConfig
                {
                    ModuleName = nVisionWebModule.Helpdesk,
                    RestApiPath = _config.RestApiPath,
                    Container = _helpDeskContainer,
                    IsWSServerSupported = !_connectProMode,
                });
            }

            if (modules.Any())
            {
                // The logger factory comes from the Helpdesk container, which exists even when
                // Helpdesk is inactive.
                _httpHost = new HttpHost.HttpHost(_config, _config, new HttpHostModuleConfig { Modules = modules },
                    _helpDeskContainer.Resolve<ILoggerFactory>());
                TryStartHttpHost();
            }

            // _isHdActive is false in ConnectPro mode, so at most one of these two host sets is
            // started.
            if (_connectProMode)
            {
                _hostDisposables.StartConnectProHosts(_taskHostDisposables, _helpDeskContainer);
            }
            else if (_isHdActive)
            {
                _hostDisposables.StartHosts(_taskHostDisposables, _helpDeskContainer);
            }

            if (_isBvActive)
            {
                Tallarel.BusinessView.Infra.InstallerExtensions.StartHosts(_hostDisposables, _taskHostDisposables, _businessViewContainer);
            }

            if (_isSdActive)
            {
                Tallarel.SecurityDashboard.Infra.InstallerExtensions.StartHosts(_hostDisposables, _taskHostDisposables, _securityDashboardContainer);
            }

            // Stops the time-request loop and waits for it to exit before reporting a successful
            // start.
            requestAdditionalTimeEvent.Set();
            requestAdditionalTimeTask.Wait();

            return true;
        }

        /// <summary>
        /// Always returns true. An exception from StopService is logged, not rethrown.
        /// </summary>
        public bool Stop(HostControl hostControl)
        {
            try
            {
                StopService();
            }
            catch (Exception e)
            {
                try
                {
                    // StopService clears the container fields early, so if it failed after that
                    // point this resolve throws and the file fallback below runs.
                    _interoperabilityContainer.Resolve<ILoggerFactory>().Get().Error(e, "Something goes wrong when stopping service");
                }
                catch (Exception loggerException)
                {
                    // Fallback when logging itself fails: the record is written to stderr and
                    // appended to a per-day file in the logs directory, which is created if
                    // missing.
                    var filePath = Path.Combine(NLogConfigService.GetLogsDirectory(), $"service-error_{DateTime.Now:dd-MM-yy}.log");

                    if (!Directory.Exists(NLogConfigService.GetLogsDirectory()))
                    {
                        Directory.CreateDirectory(NLogConfigService.GetLogsDirectory());
                    }

                    var fileContent = $"\n[{DateTime.Now:O}] Something goes wrong when stopping service. \n" +
                                      $" Logger exception: {loggerException} \n" +
                                      $" Base exception: {e}";

                    Console.Error.WriteLine(fileContent);
                    File.AppendAllText(filePath, fileContent);
                }
            }

            return true;
        }

        /// <summary>
        /// Resolves the migration service, applies pending migrations and releases the service in
        /// finally, so the container lets go of it even when a migration throws; the exception
        /// still propagates to the caller.
        /// </summary>
        private static void MigrateDatabase<T>(IWindsorContainer container) where T : MigrationServiceBase
        {
            var migrationService = container.Resolve<T>();
            try
            {
                migrationService.ApplyPendingMigrations();
            }
            finally
            {
                container.Release(migrationService);
            }
        }

        /// <summary>
        /// Same resolve and release pattern as MigrateDatabase, but calls InitializeOnStartup.
        /// </summary>
        private static void InitializeDatabase<T>(IWindsorContainer container) where T : MigrationServiceBase
        {
            var migrationService = container.Resolve<T>();
            try
            {
		        migrationService.InitializeOnStartup();
            }
            finally
            {
                container.Release(migrationService);
            }
        }

        /// <summary>
        /// Each active module's context receives its container before that module's handlers are
        /// registered.
        /// </summary>
        private void RegisterInternalCommunication()
        {
            if (_isBvActive)
            {
                Tallarel.nVision.Web.InternalCommunication.EventHub.Context.BusinessViewInternalCommunicationContext.Init(_businessViewContainer);

                InternalCommunicationContainerFactory.BusinessViewRegisterHandlers();

                Tallarel.BusinessView.CourierApi.CourierContext.Init(_businessViewContainer);
            }

            if (_isHdActive)
            {
                Tallarel.nVision.Web.InternalCommunication.EventHub.Context.HelpdeskInternalCommunicationContext.Init(_helpDeskContainer);

                InternalCommunicationContainerFactory.HelpDeskRegisterHandlers();
            }

            // The connect and disconnect handlers below use this context. They are subscribed only
            // when Helpdesk is active, so it is always set when they can fire.
            if (_isHdActive || _connectProMode)
            {
                CourierContext.Init(_helpDeskContainer);
            }

            if (_isSdActive)
            {
                InternalCommunicationContainerFactory.SecurityDashboardRegisterHandlers();

                Tallarel.SecurityDashboard.CourierApi.CourierContext.Init(_securityDashboardContainer);
            }
        }

        /// <summary>
        /// Resolves the SLA rescheduler inside a Helpdesk scope and releases it even if Reschedule
        /// throws.
        /// </summary>
        private void RescheduleQuartzJobs()
        {
            using (_helpDeskContainer.BeginScope())
            {
                var serviceLevelAgreementRescheduler = _helpDeskContainer.Resolve<IServiceLevelAgreementRescheduler>();
                try
                {
                    serviceLevelAgreementRescheduler.Reschedule();
                }
                finally
                {
                    _helpDeskContainer.Release(serviceLevelAgreementRescheduler);
                }
            }
        }

        /// <summary>
        /// Teardown order: take the containers out of the fields, tell every host to stop, dispose
        /// the HTTP host, wait for the returned threads and tasks, clear the courier contexts, and
        /// dispose the containers last, so no worker that is still running resolves from a disposed
        /// container.
        /// </summary>
        private void StopService()
        {
            var hosts = new List<IHostDisposable>();
            var taskHosts = new List<ITaskHostDisposable>();
            var threads = new List<Thread>();
            var tasks = new List<Task>();
            var containers = new List<IDisposable>();

            containers.AddIfNotNull(_securityDashboardContainer);
            containers.AddIfNotNull(_businessViewContainer);
            containers.AddIfNotNull(_helpDeskContainer);
            containers.AddIfNotNull(_courierContainer);
            containers.AddIfNotNull(_interoperabilityContainer);

            // The fields are cleared up front and the host lists are copied and then emptied, so a
            // second call finds nothing left to stop.
            _securityDashboardContainer = null;
            _businessViewContainer = null;
            _helpDeskContainer = null;
            _courierContainer = null;
            _interoperabilityContainer = null;

            hosts.AddRange(_hostDisposables);
            _hostDisposables.Clear();

            taskHosts.AddRange(_taskHostDisposables);
            _taskHostDisposables.Clear();

            // Stop only collects each host's threads. Every host is signalled before any thread is
            // joined, so their shutdowns overlap.
            foreach (var hostDisposable in hosts)
            {
                var hostThreads = hostDisposable.Stop();
                threads.AddRange(hostThreads);
            }

            foreach (var taskHostDisposable in taskHosts)
            {
                var hostTasks = taskHostDisposable.Stop();
                tasks.AddRange(hostTasks);
            }

            if (_httpHost != null)
            {
                _httpHost.Dispose();
                _httpHost = null;
            }

            foreach (var thread in threads)
            {
                if (thread.IsAlive)
                {
                    thread.Join();
                }
            }

            // Task.Wait rethrows a faulted task's exception, which then reaches Stop's catch.
            foreach (var task in tasks)
            {
                if (!task.IsCompleted)
                {
                    task.Wait();
                }
            }

            // Each courier context is reset to null before its container is disposed.
            CourierContext.Init((IWindsorContainer)null);
            Tallarel.BusinessView.CourierApi.CourierContext.Init((IWindsorContainer)null);
            Tallarel.SecurityDashboard.CourierApi.CourierContext.Init((IWindsorContainer)null);

            foreach (var container in containers)
            {
                container.Dispose();
            }
        }

        /// <summary>
        /// Starts the courier API interceptor from the courier container. A socket failure exits
        /// with 100 if the address is in use, 101 if access is denied, and 102 otherwise;
        /// Environment.Exit does not return, so only one code applies. Any other exception exits
        /// with 201 if its inner exception is an HttpListenerException with code 5, otherwise with
        /// 102.
        /// </summary>
        private void TryStartCourierApi()
        {
            var logger = _helpDeskContainer.Resolve<ILoggerFactory>();

            try
            {
                // Resolve arguments are built from the courier container's properties.
                var courierApiInterceptor = _hostDisposables.AddAndStart<ICourierApiInterceptor>(_courierContainer, Castle.MicroKernel.Arguments.FromProperties(_courierContainer));

                // Connection events are hooked only when Helpdesk is active, never in ConnectPro
                // mode.
                if (_isHdActive)
                {
                    courierApiInterceptor.NewClientConnected += CourierHost_NewClientConnected;
                    courierApiInterceptor.ClientDisconnected += CourierHost_ClientDisconnected;
                }
            }
            catch (SocketException e)
            {
                logger.Get().Fatal(e);
                if (e.SocketErrorCode == SocketError.AddressAlreadyInUse)
                {
                    Environment.Exit(100);
                }
                else if (e.SocketErrorCode == SocketError.AccessDenied)
                {
                    Environment.Exit(101);
                }
                Environment.Exit(102);
            }
            catch (Exception e)
            {
                logger.Get().Fatal(e);
                HttpListenerException httpListenerException = e.InnerException as HttpListenerException;
                if (httpListenerException?.ErrorCode == HTTP_LISTENER_ACCESS_DENIED)
                {
                    Environment.Exit(201);
                }
                Environment.Exit(102);
            }
        }

        /// <summary>
        /// Same exit-code scheme as TryStartCourierApi but in the 200 range: 200 if the address is
        /// in use, 201 if access is denied, 202 for anything else.
        /// </summary>
        private void TryStartHttpHost()
        {
            var logger = _helpDeskContainer.Resolve<ILoggerFactory>();

            try
            {
                _httpHost.Start();
            }
            catch (SocketException e)
            {
                logger.Get().Fatal(e);
                if (e.SocketErrorCode == SocketError.AddressAlreadyInUse)
                {
                    Environment.Exit(200);
                }
                else if (e.SocketErrorCode == SocketError.AccessDenied)
                {
                    Environment.Exit(201);
                }
                Environment.Exit(202);
            }
            catch (ReflectionTypeLoadException e)
            {
                // Types holds null entries for types that failed to load, so only the loaded ones
                // are listed. Loader exceptions are logged inside their own try, so the process
                // still exits with 202 if that logging throws.
                var customLogger = logger.Get();
                customLogger.Fatal(e);
                if (e.Types != null)
                {
                    foreach (var type in e.Types)
                    {
                        if (type == null)
                        {
                            continue;
                        }
                        customLogger.Fatal($"Problematic type: {type.FullName}, in {type.Assembly.FullName} ({type.Assembly.IsDynamic}, {type.Assembly.ReflectionOnly})");
                    }
                }
                try
                {
                    foreach (var loaderException in e.LoaderExceptions)
                    {
                        customLogger.Fatal(loaderException, "LoaderException");
                    }
                }
                catch (Exception e2)
                {
                    customLogger.Fatal(e2);
                }
                Environment.Exit(202);
            }
            catch (Exception e)
            {
                logger.Get().Fatal(e);
                HttpListenerException httpListenerException = e.InnerException as HttpListenerException;
                if (httpListenerException?.ErrorCode == HTTP_LISTENER_ACCESS_DENIED)
                {
                    Environment.Exit(201);
                }
                Environment.Exit(202);
            }
        }

        /// <summary>
        /// Opens its own CourierContext, raises NVisionDisconnected on the event bus and saves the
        /// unit of work before the context is disposed.
        /// </summary>
        private static void CourierHost_ClientDisconnected()
        {
            using (var context = new CourierContext())
            {
                var bus = context.Resolve<IEventBus>();
                var uow = context.Resolve<IUnitOfWork>();

                bus.Trigger(new NVisionDisconnected());

                uow.SaveChanges();
            }
        }

        /// <summary>
        /// Mirrors the disconnect handler, but raises UsersRefreshed when a new client connects.
        /// </summary>
        private static void CourierHost_NewClientConnected()
        {
            using (var context = new CourierContext())
            {
                var bus = context.Resolve<IEventBus>();
                var uow = context.Resolve<IUnitOfWork>();

                bus.Trigger(new UsersRefreshed());

                uow.SaveChanges();
            }
        }
    }
}
