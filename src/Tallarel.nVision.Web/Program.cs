/*
 * Runs either as a Windows service hosted by Topshelf or, when a recognised command word appears
 * anywhere in the arguments, as a one-shot command-line tool that ends the process with a status
 * code. The commands cover database migrations across the interoperability, help desk, business
 * view and security dashboard stores, reading and writing settings, aligning data transfer
 * triggers with the active modules, activity import, status and cleanup, custom filtering setup,
 * and help desk cleanup. Each command builds its own Windsor container, resolves what it needs,
 * and releases or disposes it afterwards. Failures are logged through NLog, with a file fallback
 * when logging throws, and usually give exit code -1.
 */
using Tallarel.BusinessView.ActivityCompactingHost.Status;
using Tallarel.BusinessView.ActivityRetention;
using Tallarel.BusinessView.DataContext;
using Tallarel.BusinessView.Icons.Cleaner;
using Tallarel.BusinessView.IconsImporter;
using Tallarel.Core.App.Helper.Utils;
using Tallarel.Core.DataContext;
using Tallarel.Core.Domain.Interface.Migrations;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.Helpdesk.CleanUp;
using Tallarel.Interoperability.DataContext;
using Tallarel.nVision.Web.Configuration;
using Config = Tallarel.nVision.Web.Configuration.Config;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.nVision.Web.Prerequisites;
using Tallarel.SecurityDashboard.DataContext;
using Castle.MicroKernel.Lifestyle;
using Castle.Windsor;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Tallarel.BusinessView.ActivitiesImporter;
using Topshelf;
using NLog;

namespace Tallarel.nVision.Web
{
    class Program
    {
        /// <summary>
        /// The checks run in this fixed order, and each match ends the process through
        /// Environment.Exit, so only the first recognised word counts. For example, arguments
        /// holding both migration:apply and migration:initial run only the initial migration. A
        /// word is matched at any position in the array.
        /// </summary>
        static void Main(string[] args)
        {
            if (args.Contains("migration:initial"))
            {
                Environment.Exit(RunSubProgram(PerformInitialMigration));
            }
            if (args.Contains("migration:interoperability"))
            {
                Environment.Exit(RunSubProgram(PerformInteroperabilityMigration));
            }
            if (args.Contains("migration:apply"))
            {
                Environment.Exit(RunSubProgram(ApplyPendingMigrations));
            }
            if (args.Contains("migration:pending-count"))
            {
                // This command is not wrapped in RunSubProgram because the pending count itself
                // becomes the exit code. Two help desk and one business view migrations, with none
                // elsewhere, give 3, and -1 signals an error.
                Environment.Exit(PendingMigrationsCount());
            }
            if (args.Contains("config:set"))
            {
                // The whole argument array is passed on; ChangeSetting finds the setting pairs
                // after the command word.
                Environment.Exit(RunSubProgram(() => ChangeSetting(args)));
            }
            if (args.Contains("config:get"))
            {
                Environment.Exit(RunSubProgram(() => GetSetting(args)));
            }
            if (args.Contains("service:preparePrerequisites"))
            {
                Environment.Exit(RunSubProgram(() => PreparePrerequisites()));
            }
            if (args.Contains("smart-time:activitiesImport"))
            {
                Environment.Exit(RunSubProgram(() => RunActivitiesImport(args)));
            }
            if (args.Contains("smart-time:cleanActivities"))
            {
                Environment.Exit(RunSubProgram(() => CleanActivities(args)));
            }
            if (args.Contains("smart-time:activitiesImportStatus"))
            {
                // CheckActivitiesImportStatus runs while this argument is evaluated, before the
                // wrapper is entered. Only the delegate it returns, which yields the already
                // computed status, runs inside RunSubProgramWithExitCode.
                Environment.Exit(RunSubProgramWithExitCode(CheckActivitiesImportStatus(args)));
            }
            if (args.Contains("custom-filtering:initialize"))
            {
                Environment.Exit(RunSubProgram(() => PerformCustomFilteringInitialization()));
            }
            if (args.Contains("cleanup:initialize"))
            {
                Environment.Exit(RunSubProgram(() => RunCleanUp()));
            }

            // No command word matched, so the process runs as the hosted service.
            PrepareWindowsService();
        }

        /// <summary>
        /// Configures Topshelf to host nVisionWebService as LocalSystem with NLog, using names that
        /// depend on ConnectProMode, and stores Topshelf's exit code as the process exit code.
        /// </summary>
        private static void PrepareWindowsService()
        {
            Config config = ContainerFactory.CreateConfigurationContainer().Resolve<Config>();
            Environment.ExitCode = (int)HostFactory.Run(x =>
            {
                x.Service<nVisionWebService>();
                x.UseNLog();

                x.SetStartTimeout(config.StartTimeout);
                x.SetStopTimeout(config.StartTimeout);
                x.RunAsLocalSystem();

                // ConnectProMode selects the description, display name and service name together,
                // so the two modes install under different service names.
                x.SetDescription(config.ConnectProMode ? "Tallarel ConnectPro Web Service" : "Tallarel nVision Web Service");
                x.SetDisplayName(config.ConnectProMode ? "Tallarel ConnectPro Web" : "Tallarel nVision Web");
                x.SetServiceName(config.ConnectProMode ? "TallarelConnectProWeb" : "TallarelNVisionWeb");

                // Unhandled service exceptions set exit code 1. If NLog itself throws, both the
                // logger's exception and the original one go to standard error and to
                // nlog-errors.log in the logs directory, which is created when missing.
                x.OnException(ex =>
                {
                    try {
                        LogManager.GetCurrentClassLogger().Error(ex);
                        Environment.ExitCode = 1;
                    }
                    catch (Exception loggerException)
                    {
                        var logPath = Path.Combine(NLogConfigService.GetLogsDirectory(), "nlog-errors.log");
                        if (!Directory.Exists(NLogConfigService.GetLogsDirectory()))
                        {
                           Directory.CreateDirectory(NLogConfigService.GetLogsDirectory());
                        }
                        Console.Error.WriteLine(loggerException.ToString());
                        File.AppendAllText(logPath, CreateLog(loggerException.ToString()));
                        Console.Error.WriteLine(ex.ToString());
                        File.AppendAllText(logPath, CreateLog(ex.ToString()));
                    }
                });
            });
        }


        /// <summary>
        /// Builds a configuration container only to read ConnectProMode and disposes it before
        /// returning the flag.
        /// </summary>
        private static bool IsConnectProMode() {
            using (var container = ContainerFactory.CreateConfigurationContainer())
            {
                return container.Resolve<Config>().ConnectProMode;
            }
        }

        /// <summary>
        /// Creates the initial schemas in a fixed order: interoperability, then help desk, then
        /// business view and security dashboard, the last two only outside ConnectPro mode. Each
        /// store gets its own container, and each resolved migration service is released in a
        /// finally block before its container is disposed. An exception stops the remaining steps
        /// and reaches RunSubProgram.
        /// </summary>
        private static void PerformInitialMigration()
        {
            var isConnectProMode = IsConnectProMode();

            Tallarel.Interoperability.DataContext.MigrationService resolvedServiceMigrationService;
            using (var windsorContainer = ContainerFactory.CreateServiceContainer())
            {
                resolvedServiceMigrationService = windsorContainer.Resolve<Tallarel.Interoperability.DataContext.MigrationService>();
                try
                {
                    resolvedServiceMigrationService.CreateInitialDatabaseSchema();
                }
                finally
                {
                    windsorContainer.Release(resolvedServiceMigrationService);
                }
            }

            MigrationServiceBase resolvedHdMigrationService;
            using (var windsorContainer = ContainerFactory.CreateHelpDeskContainer(null, IsConnectProMode()))
            {
                resolvedHdMigrationService = windsorContainer.Resolve<MigrationServiceBase>();
                try
                {
                    resolvedHdMigrationService.CreateInitialDatabaseSchema();
                }
                finally
                {
                    windsorContainer.Release(resolvedHdMigrationService);
                }
            }

            if (!isConnectProMode)
            {
                Tallarel.BusinessView.DataContext.MigrationService resolvedBvMigrationService;
                using (var windsorContainer = ContainerFactory.CreateBusinessViewContainer())
                {
                    resolvedBvMigrationService = windsorContainer.Resolve<Tallarel.BusinessView.DataContext.MigrationService>();
                    try
                    {
                        resolvedBvMigrationService.CreateInitialDatabaseSchema();
                    }
                    finally
                    {
                        windsorContainer.Release(resolvedBvMigrationService);
                    }
                }

                // The security dashboard container is built on a courier container, and the nested
                // usings keep the courier container alive until the inner one is disposed.
                using (var courierContainer = ContainerFactory.CreateCourierContainer())
                {
                    using (var sdContainer = ContainerFactory.CreateSecurityDashboardContainer(courierContainer))
                    {
                        var resolvedSdMigrationService = sdContainer.Resolve<Tallarel.SecurityDashboard.DataContext.MigrationService>();
                        try
                        {
                            resolvedSdMigrationService.CreateInitialDatabaseSchema();
                        }
                        finally
                        {
                            sdContainer.Release(resolvedSdMigrationService);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Applies pending migrations to the interoperability store alone; ApplyPendingMigrations
        /// does not cover this store, so it has its own command.
        /// </summary>
        private static void PerformInteroperabilityMigration()
        {
            Tallarel.Interoperability.DataContext.MigrationService resolvedMigrationService;
            using (var windsorContainer = ContainerFactory.CreateServiceContainer())
            {
                resolvedMigrationService = windsorContainer.Resolve<Tallarel.Interoperability.DataContext.MigrationService>();
                try
                {
                    resolvedMigrationService.ApplyPendingMigrations();
                }
                finally
                {
                    windsorContainer.Release(resolvedMigrationService);
                }
            }
        }

        /// <summary>
        /// Applies pending migrations to the help desk store and, outside ConnectPro mode, to the
        /// business view and security dashboard stores, in that order. It uses the same resolve,
        /// release and dispose pattern as the initial migration.
        /// </summary>
        private static void ApplyPendingMigrations()
        {
            var isConnectProMode = IsConnectProMode();

            MigrationServiceBase resolvedMigrationService;
            using (var windsorContainer = ContainerFactory.CreateHelpDeskContainer(null, isConnectProMode))
            {
                resolvedMigrationService = windsorContainer.Resolve<MigrationServiceBase>();
                try
                {
                    resolvedMigrationService.ApplyPendingMigrations();
                }
                finally
                {
                    windsorContainer.Release(resolvedMigrationService);
                }
            }

            if (!isConnectProMode)
            {
                Tallarel.BusinessView.DataContext.MigrationService businessViewMigrationService;
                using (var windsorContainer = ContainerFactory.CreateBusinessViewContainer())
                {
                    businessViewMigrationService = windsorContainer.Resolve<Tallarel.BusinessView.DataContext.MigrationService>();
                    try
                    {
                        businessViewMigrationService.ApplyPendingMigrations();
                    }
                    finally
                    {
                        windsorContainer.Release(businessViewMigrationService);
                    }
                }

                using (var courierContainer = ContainerFactory.CreateCourierContainer())
                {
                    using (var sdContainer = ContainerFactory.CreateSecurityDashboardContainer(courierContainer))
                    {
                        var securityDashboardMigrationService = sdContainer.Resolve<Tallarel.SecurityDashboard.DataContext.MigrationService>();
                        try
                        {
                            securityDashboardMigrationService.ApplyPendingMigrations();
                        }
                        finally
                        {
                            sdContainer.Release(securityDashboardMigrationService);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sums the pending migrations of the same stores the initial migration touches,
        /// interoperability included, and skips business view and security dashboard in ConnectPro
        /// mode. Any exception inside the try is logged and turns the result into -1, which drops
        /// any partial sum.
        /// </summary>
        private static int PendingMigrationsCount()
        {
            var count = 0;
            // Read before the try block, so a failure while reading the configuration is not
            // converted to -1.
            var isConnectProMode = IsConnectProMode();
            try
            {
                using (var windsorContainer = ContainerFactory.CreateServiceContainer())
                {
                    var resolvedServiceMigrationService = windsorContainer.Resolve<Tallarel.Interoperability.DataContext.MigrationService>();
                    try
                    {
                        count += resolvedServiceMigrationService.PendingMigrationsCount();
                    }
                    finally
                    {
                        windsorContainer.Release(resolvedServiceMigrationService);
                    }
                }

                using (var windsorContainer = ContainerFactory.CreateHelpDeskContainer(null, isConnectProMode))
                {
                    var resolvedHdMigrationService = windsorContainer.Resolve<MigrationServiceBase>();
                    try
                    {
                        count += resolvedHdMigrationService.PendingMigrationsCount();
                    }
                    finally
                    {
                        windsorContainer.Release(resolvedHdMigrationService);
                    }
                }

                if (!isConnectProMode)
                {
                    using (var windsorContainer = ContainerFactory.CreateBusinessViewContainer())
                    {
                        var resolvedBvMigrationService = windsorContainer.Resolve<Tallarel.BusinessView.DataContext.MigrationService>();
                        try
                        {
                            count += resolvedBvMigrationService.PendingMigrationsCount();
                        }
                        finally
                        {
                            windsorContainer.Release(resolvedBvMigrationService);
                        }
                    }

                    using (var courierContainer = ContainerFactory.CreateCourierContainer())
                    {
                        using (var sdContainer = ContainerFactory.CreateSecurityDashboardContainer(courierContainer))
                        {
                            var resolvedVhMigrationService = sdContainer.Resolve<Tallarel.SecurityDashboard.DataContext.MigrationService>();
                            try
                            {
                                count += resolvedVhMigrationService.PendingMigrationsCount();
                            }
                            finally
                            {
                                sdContainer.Release(resolvedVhMigrationService);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                LogManager.GetCurrentClassLogger().Error(exception);
                return -1;
            }

            return count;
        }

        /// <summary>
        /// Aligns the data transfer triggers with whether the BusinessView module is active, all
        /// inside one container scope. A null module list counts as inactive because the check
        /// compares with true.
        /// </summary>
        private static void PreparePrerequisites()
        {
            using (var container = ContainerFactory.CreateBusinessViewContainer())
            {
                using (container.BeginScope())
                {
                    var config = container.Resolve<Config>();
                    var prerequisitesService = container.Resolve<IPrerequisitesService>();

                    var isModuleActive = config.NVisionActiveModules?.IsModuleActiveInApp(NVisionActiveModules.BusinessView) == true;
                    var areDataTransferTriggersEnabled = prerequisitesService.AreDataTransferTriggersEnabled();

                    // Nothing to do when the trigger state already matches the module state, for
                    // example when the module is inactive and the triggers are disabled.
                    if (areDataTransferTriggersEnabled == isModuleActive)
                    {
                        return;
                    }
                    prerequisitesService.SwitchDataTransferTrigger(isModuleActive);

                    // Past the early return, this is true only when triggers were just enabled for
                    // an active module. For example, with the module active and the triggers found
                    // disabled, the triggers are enabled and then the activities of the current
                    // UTC day (one day) and the icons are imported. Disabling triggers imports
                    // nothing.
                    if (isModuleActive && !areDataTransferTriggersEnabled)
                    {
                        var activitiesImporter = container.Resolve<IActivitiesImporter>();
                        activitiesImporter.FromNVision(DateTime.UtcNow.Date, 1);
                        
                        var iconImporter = container.Resolve<IIconImporter>();
                        iconImporter.FromNVision();
                    }
                }
            }
        }

        /// <summary>
        /// Prints the value of the setting whose name follows config:get. The arguments config:get
        /// Http_Port_Web give index 0 + 1 = 1 and read Http_Port_Web. A missing name after the
        /// command throws, which RunSubProgram turns into exit code -1.
        /// </summary>
        private static void GetSetting(string[] args)
        {
            int settingNameArgIndex = Array.IndexOf(args, "config:get") + 1;
            if (args.Length <= settingNameArgIndex)
            {
                throw new ArgumentException("Cannot read setingName");
            }

            string settingName = args[settingNameArgIndex];

            var externalConfigEdit = new ExternalConfigEdit();
            Console.WriteLine(externalConfigEdit.Get(settingName));
        }

        /// <summary>
        /// Writes every argument after config:set as a name=value pair through ExternalConfigEdit.
        /// Pairs are written one at a time, so when a later argument is malformed, the earlier ones
        /// are already saved before the exception.
        /// </summary>
        private static void ChangeSetting(string[] args)
        {
            int settingNameArgIndex = Array.IndexOf(args, "config:set") + 1;
            if (args.Length <= settingNameArgIndex || settingNameArgIndex < 0)
            {
                throw new ArgumentException("Invalid arguments");
            }

            var externalConfigEdit = new ExternalConfigEdit();

            for (int i = settingNameArgIndex; i < args.Length; i++)
            {
                // The name stops at the first '=', so A=b=c sets A to b=c and A= sets A to an
                // empty string. An argument with no '=', or one that starts with '=', fails to
                // match.
                Match match = Regex.Match(args[i], @"^(?<settingName>[^=]+)=(?<settingValue>.*)$");

                if (match.Success)
                {
                    var settingName = match.Groups["settingName"].Value;
                    var settingValue = match.Groups["settingValue"].Value;
                    externalConfigEdit.Set(settingName, settingValue);
                }
                else
                {
                    throw new ArgumentException("Invalid argument set");
                }
            }
        }

        /// <summary>
        /// Expects exactly three arguments: the command word first, then a start date in yyyy-MM-dd
        /// form under the invariant culture, then a whole number of days. It refuses to run unless
        /// the BusinessView module is active, then imports activities for that range and afterwards
        /// the icons, inside one container scope.
        /// </summary>
        private static void RunActivitiesImport(string[] args)
        {
            if (args.Length != 3 || !args[0].Contains("smart-time:activitiesImport"))
            {
                throw new ArgumentException("Missing or invalid arguments");
            }

            if (!DateTime.TryParseExact(args[1], "yyyy-MM-dd",
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out DateTime startDate)
                || !int.TryParse(args[2], out int daysCount))
            {
                throw new ArgumentException("Missing arguments");
            }

            using (var container = ContainerFactory.CreateBusinessViewContainer())
            {
                using (container.BeginScope())
                {
                    var config = container.Resolve<Config>();

                    if (config.NVisionActiveModules?.IsModuleActiveInApp(NVisionActiveModules.BusinessView) != true)
                    {
                        throw new ApplicationException("Missing module configuration. Please contact with Tallarel Support.");
                    }

                    var activitiesImporter = container.Resolve<IActivitiesImporter>();
                    activitiesImporter.FromNVision(startDate, daysCount);

                    var iconImporter = container.Resolve<IIconImporter>();
                    iconImporter.FromNVision();
                }
            }
        }

        /// <summary>
        /// Validates the arguments and computes the compacting status at once, then returns a
        /// delegate that only hands back that status as an int, so the container is already
        /// disposed when the delegate runs. The optional second argument is a yyyy-MM-dd date;
        /// without it, the current UTC date and time is used.
        /// </summary>
        private static Func<int> CheckActivitiesImportStatus(string[] args)
        {
            if (args.Length > 2 || !args[0].Contains("smart-time:activitiesImportStatus"))
            {
                throw new ArgumentException("Missing or invalid arguments");
            }

            var startDate = DateTime.UtcNow;
            if (args.Length == 2 && !DateTime.TryParseExact(args[1], "yyyy-MM-dd",
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out startDate))
            {
                throw new ArgumentException("Missing arguments");
            }

            using (var container = ContainerFactory.CreateBusinessViewContainer())
            {
                using (container.BeginScope())
                {
                    var config = container.Resolve<Config>();

                    if (config.NVisionActiveModules?.IsModuleActiveInApp(NVisionActiveModules.BusinessView) != true)
                    {
                        throw new ApplicationException("Missing module configuration. Please contact with Tallarel Support.");
                    }

                    var activityImportStatusService = container.Resolve<IActivityImportStatusService>();
                    var activityImportStatus = activityImportStatusService.CheckCompactingProgress(startDate);

                    // The status enum value, cast to int, becomes the process exit code.
                    return () => (int)activityImportStatus;
                }
            }
        }

        /// <summary>
        /// With only the command word, it removes all activities and then cleans application icons.
        /// With a yyyy-MM-dd date as the second argument, it runs the retention cleanup for that
        /// date instead. More than two arguments, or an unparsable date, throw before any container
        /// is built.
        /// </summary>
        private static void CleanActivities(string[] args)
        {
            if (args.Length > 2)
            {
                throw new ArgumentException("Missing or invalid arguments");
            }

            // This parse only validates the date; the cleanup call below parses the same string
            // again, which can then no longer fail.
            if (args.Length == 2 && !DateTime.TryParseExact(args[1], "yyyy-MM-dd",
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out var dateOfCleanup))
            {
                throw new ArgumentException("Missing arguments");
            }

            using (var bvContainer = ContainerFactory.CreateBusinessViewContainer())
            {
                bvContainer.RunInScope<IActivityCleaner>(activityCleaner =>
                {
                    if (args.Length == 1)
                    {
                        activityCleaner.CleanupAll();
                        bvContainer.Resolve<IApplicationIconCleaner>().Clean();
                    }

                    if (args.Length == 2)
                    {
                        activityCleaner.RetentionCleanup(DateTime.ParseExact(args[1], "yyyy-MM-dd",                        
                                CultureInfo.InvariantCulture,
                                DateTimeStyles.None));
                    }
                    
                }, throwOnError: true);
            }
        }

        /// <summary>
        /// Runs the help desk startup initializer in a container scope with force: true, using a
        /// container built for the configured ConnectPro mode.
        /// </summary>
        private static void PerformCustomFilteringInitialization()
        {
            using (var container = ContainerFactory.CreateHelpDeskContainer(null, connectProMode: IsConnectProMode()))
            {
                container.RunInScope<IStartupInitializer>(i => i.Initialize(force: true), throwOnError: true);
            }
        }

        private static void RunCleanUp()
        {
            CleaningOperation();
        }

        /// <summary>
        /// Starts the help desk CleanUpService in a scope of a help desk container built for the
        /// configured mode; RunCleanUp only forwards here.
        /// </summary>
        private static void CleaningOperation()
        {
            using (var container = ContainerFactory.CreateHelpDeskContainer(null, connectProMode: IsConnectProMode()))
            {
                container.RunInScope<CleanUpService>(i => i.StartCleanUp(), throwOnError: true);
            }
        }

        /// <summary>
        /// Fallback used when NLog throws while logging. It writes the logger's own exception and
        /// then the original one to standard error, and appends both, time-stamped, to
        /// nlog-errors.log, creating the logs directory first if needed.
        /// </summary>
        private static void ConfigureFileLogger(Exception ex, Exception loggerException)
        {
            var logPath = Path.Combine(NLogConfigService.GetLogsDirectory(), "nlog-errors.log");
            if (!Directory.Exists(NLogConfigService.GetLogsDirectory()))
            {
                Directory.CreateDirectory(NLogConfigService.GetLogsDirectory());
            }

            Console.Error.WriteLine(loggerException.ToString());
            File.AppendAllText(logPath, CreateLog(loggerException.ToString()));
            Console.Error.WriteLine(ex.ToString());
            File.AppendAllText(logPath, CreateLog(ex.ToString()));
        }

        private static string CreateLog(string logEntry)
        {
            // Prefixes the local time in round-trip O format and ends with a newline, so
            // consecutive appends stay separate.
            return $"[{DateTime.Now:O}]: {logEntry}{Environment.NewLine}";
        }

        /// <summary>
        /// Maps a command's outcome to an exit code: 0 on success, or -1 after logging any
        /// exception. Logging goes to NLog, or to the file fallback if NLog throws, so a logging
        /// failure still ends in -1 unless the fallback also throws.
        /// </summary>
        private static int RunSubProgram(Action subprogram)
        {
            try
            {
                subprogram();
            }
            catch (Exception ex)
            {
                try
                {
                    LogManager.GetCurrentClassLogger().Error(ex);
                }
                catch (Exception loggerException)
                {
                    ConfigureFileLogger(ex, loggerException);
                }

                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Works like RunSubProgram, but on success returns the delegate's own value as the exit
        /// code instead of 0.
        /// </summary>
        private static int RunSubProgramWithExitCode(Func<int> subprogram)
        {
            try
            {
                return subprogram();
            }
            catch (Exception ex)
            {
                try
                {
                    LogManager.GetCurrentClassLogger().Error(ex);
                }
                catch (Exception loggerException)
                {
                    ConfigureFileLogger(ex, loggerException);
                }

                return -1;
            }
        }
    }
}
