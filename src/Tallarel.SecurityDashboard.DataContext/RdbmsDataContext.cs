/*
 * Maps the security dashboard entities to the relational database with Entity Framework 6 and
 * exposes them through many narrow context interfaces. The constructors turn the injected
 * configuration into a connection string, taking the connection origin either from an origin
 * context or from an explicit value. Table-valued store functions are exposed as composable
 * IQueryable methods. Each one builds ObjectParameters and an Entity SQL call that runs through
 * the ObjectContext. The CodeFirstStoreFunctions convention registered in OnModelCreating adds
 * those functions to the model. OnModelCreating also sets the default schema and registers the
 * per-entity configurations and the complex types the functions return.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Core.Domain.Entity.Utils.Email;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Model;
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.Core.Infra.EventBus.Configuration;
using Tallarel.nVision.Web.DomainCore.CultureContext;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DataContext.Configurations;
using Tallarel.SecurityDashboard.DataContext.Configurations.EventBus;
using Tallarel.SecurityDashboard.DataContext.Extensions;
using Tallarel.SecurityDashboard.Domain;
using Tallarel.SecurityDashboard.Domain.Interface.Users;
using Tallarel.SecurityDashboard.Domain.Interface.Utils.Email;
using Tallarel.SecurityDashboard.Domain.Model.EventBus;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Email;
using Tallarel.SecurityDashboard.DomainModel.nVision;
using Tallarel.SecurityDashboard.DomainModel.Users;
using Tallarel.SecurityDashboard.nVision.Proxy.Views;
using CodeFirstStoreFunctions;
using Tallarel.Core.DataContext;
using Tallarel.Core.DataContext.Configuration;
using Tallarel.Core.DataContext.Conventions;

namespace Tallarel.SecurityDashboard.DataContext
{
    /// <summary>
    /// Ties this context to the RdbmsConfiguration code-based configuration, which Entity Framework
    /// picks up for this context type.
    /// </summary>
    [DbConfigurationType(typeof(RdbmsConfiguration))]
    public class RdbmsDataContext : BaseDataContext,
        IWidgetContext,
        IDashboardAuthenticationContext,
        IDashboardContext,
        ILocalUserContext,
        IEventsPersistenceContext<HandlerEvent, HandlerGroup>,
        IApplicationUsageRankingContext,
        IProcessesUsageRankingContext,
        ISoftwareChangesContext,
        IHardwareChangesContext,
        INVisionDevicesContext,
        INVisionEventsContext,
        IBandwidthConsumersRankingContext,
        IBlockadeViolationsContext,
        IPrintingSummaryContext,
        IApplicationsGroupsContext,
        IDeviceActionsAuditContext,
        IFileOperationsAuditContext,
        IEmailDbContext,
        IResourceChangesContext
    {

#region  constructors

        /// <summary>
        /// Converts the origin carried by the origin context to a ConnectionOriginType, which
        /// selects the connection string built from the configuration.
        /// </summary>
        internal RdbmsDataContext(ICultureContext cultureContext, IRdbmsConfig rdbmsConfig, IOriginContext originContext)
            : base(rdbmsConfig.ToConnectionString(originContext.Origin.ToConnectionOriginType(), false), cultureContext, rdbmsConfig)
        {
        }

        /// <summary>
        /// Used when the origin is known up front; MigrationService, for example, passes
        /// ConnectionOriginType.System.
        /// </summary>
        internal RdbmsDataContext(ICultureContext cultureContext, IRdbmsConfig rdbmsConfig, ConnectionOriginType connectionOriginType)
            : base(rdbmsConfig.ToConnectionString(connectionOriginType, false), cultureContext, rdbmsConfig)
        {
        }

        /// <summary>
        /// Entity Framework's design-time migration tooling needs a parameterless constructor; the
        /// Obsolete attribute makes any other caller get a compiler warning.
        /// </summary>
        [Obsolete("Only for migration")]
        public RdbmsDataContext() { }

#endregion

#region database tables

        public DbSet<BusEvent> BusEvents { get; set; }

        public DbSet<HandlerEvent> HandlerEvents { get; set; }

        public DbSet<ApplicationGroup> ApplicationGroups { get; set; }

        public DbSet<BandwidthConsumer> BandwidthConsumers { get; set; }

        public DbSet<BlockadeViolation> BlockadeViolations { get; set; }

        /// <summary>
        /// The type is qualified because the bare name Dashboard also names the
        /// Tallarel.SecurityDashboard.Dashboard namespace.
        /// </summary>
        public DbSet<DomainModel.Dashboard.Dashboard> Dashboards { get; set; }

        /// <summary>
        /// Declared as IDbSet rather than DbSet, like LocalMessages and UserGroups; Entity
        /// Framework still discovers and initializes these properties.
        /// </summary>
        public IDbSet<EmailStamp> EmailStamps { get; set; }

        public IDbSet<LocalEmailMessage> LocalMessages { get; set; }

        public DbSet<DeviceCounter> NVisionDeviceCounters { get; set; }

        public DbSet<Device> NVisionDevices { get; set; }

        public DbSet<DeviceService> NVisionDeviceServices { get; set; }

        public DbSet<DeviceOnMap> NVisionDevicesOnMaps { get; set; }

        public DbSet<DgDeviceAudit> NVisionDgDeviceActions { get; set; }

        public DbSet<DgDeviceFilesAudit> NVisionDgFileActions { get; set; }

        public DbSet<AlertsGenerated> NVisionEvents { get; set; }

        public DbSet<PrintsOutSummary> PrintingSummary { get; set; }

        public DbSet<SharedDashboardSession> SharedDashboardSessions { get; set; }

        public IDbSet<UserGroup> UserGroups { get; set; }

        public DbSet<User> Users { get; set; }

        public DbSet<Widget> Widgets { get; set; }

#endregion

#region db functions

        /// <summary>
        /// Because of the DbFunction attribute, a call inside a LINQ query is translated into a
        /// call to the store function and the body does not run. The namespace "RdbmsDataContext"
        /// must match the container name that the functions convention registers.
        /// </summary>
        [DbFunction("RdbmsDataContext", "GetApplicationUsageRanking")]
        public IQueryable<ApplicationUsageRanking> GetApplicationUsageRanking(string userIds, string groupType, string applicationGroup)
        {
            var userIdsParameter = new System.Data.Entity.Core.Objects.ObjectParameter("userIds", typeof(string));
            userIdsParameter.Value = userIds;

            // ObjectParameter names must match the @ placeholders in the Entity SQL below, so the
            // name here is groupTypeParam, not the C# parameter name.
            var groupTypeParameter = new System.Data.Entity.Core.Objects.ObjectParameter("groupTypeParam", typeof(string));
            groupTypeParameter.Value = groupType;

            var applicationGroupParameter = new System.Data.Entity.Core.Objects.ObjectParameter("applicationGroupParam", typeof(string));
            applicationGroupParameter.Value = applicationGroup;

            // Called directly, the method builds the Entity SQL text
            // [RdbmsDataContext].[GetApplicationUsageRanking](@userIds,@groupTypeParam,@applicationGroupParam),
            // using the runtime type name. The resulting query stays composable and only runs when
            // it is enumerated.
            return (this as IObjectContextAdapter).ObjectContext.CreateQuery<ApplicationUsageRanking>(
                string.Format("[{0}].[GetApplicationUsageRanking](@userIds,@groupTypeParam,@applicationGroupParam)", this.GetType().Name), userIdsParameter, groupTypeParameter, applicationGroupParameter);
        }

        /// <summary>
        /// Turns the id array into the comma-separated string the store function takes: {3, 7, 12}
        /// becomes "3,7,12", an empty array gives "", and a null array makes string.Join throw.
        /// </summary>
        public IQueryable<ApplicationUsageRanking> GetApplicationUsageRanking(int[] usersId, string groupType, string applicationGroup)
        {
            return GetApplicationUsageRanking(string.Join(",", usersId), groupType, applicationGroup);
        }

        [DbFunction("RdbmsDataContext", "GetHardwareChanges")]
        public IQueryable<HardwareChanges> GetHardwareChanges(int? mapId, string categoryIds)
        {
            // mapId is nullable, so callers can leave the map filter out; the value goes to the
            // store function as is.
            var mapIdParameter = new System.Data.Entity.Core.Objects.ObjectParameter("mapId", typeof(int?));
            mapIdParameter.Value = mapId;

            var categoryIdsParameter = new System.Data.Entity.Core.Objects.ObjectParameter("categoryIds", typeof(string));
            categoryIdsParameter.Value = categoryIds;

            // Builds [RdbmsDataContext].[GetHardwareChanges](@mapId,@categoryIds); the placeholder
            // names match the two ObjectParameters above.
            return (this as IObjectContextAdapter).ObjectContext.CreateQuery<HardwareChanges>(
                string.Format("[{0}].[GetHardwareChanges](@mapId,@categoryIds)", this.GetType().Name), mapIdParameter, categoryIdsParameter);
        }

        /// <summary>
        /// Joins the category ids the same way as the ranking overloads, so {1, 4} becomes "1,4".
        /// </summary>
        public IQueryable<HardwareChanges> GetHardwareChanges(int? mapId, int[] categoryIds)
        {
            return GetHardwareChanges(mapId, string.Join(",", categoryIds));
        }

        [DbFunction("RdbmsDataContext", "GetProcessesUsageRanking")]
        public IQueryable<ProcessUsageRanking> GetProcessesUsageRanking(string usersId, string groupType, string applicationGroup)
        {
            // The C# argument is named usersId, but the store parameter is userIds, the same name
            // used by GetApplicationUsageRanking.
            var userIdsParameter = new System.Data.Entity.Core.Objects.ObjectParameter("userIds", typeof(string));
            userIdsParameter.Value = usersId;

            var groupTypeParameter = new System.Data.Entity.Core.Objects.ObjectParameter("groupTypeParam", typeof(string));
            groupTypeParameter.Value = groupType;

            var applicationGroupParameter = new System.Data.Entity.Core.Objects.ObjectParameter("applicationGroupParam", typeof(string));
            applicationGroupParameter.Value = applicationGroup;

            return (this as IObjectContextAdapter).ObjectContext.CreateQuery<ProcessUsageRanking>(
                string.Format("[{0}].[GetProcessesUsageRanking](@userIds,@groupTypeParam,@applicationGroupParam)", this.GetType().Name), userIdsParameter, groupTypeParameter, applicationGroupParameter);
        }

        /// <summary>
        /// Same flattening as the application ranking overload: the ids are joined with commas
        /// before the string overload is called.
        /// </summary>
        public IQueryable<ProcessUsageRanking> GetProcessesUsageRanking(int[] usersId, string groupType, string applicationGroup)
        {
            return GetProcessesUsageRanking(string.Join(",", usersId), groupType, applicationGroup);
        }

        /// <summary>
        /// Takes only the optional map filter, and has no array overload.
        /// </summary>
        [DbFunction("RdbmsDataContext", "GetResourceChanges")]
        public IQueryable<ResourceChanges> GetResourceChanges(int? mapId)
        {
            var mapIdParameter = new System.Data.Entity.Core.Objects.ObjectParameter("mapId", typeof(int?));
            mapIdParameter.Value = mapId;

            return (this as IObjectContextAdapter).ObjectContext.CreateQuery<ResourceChanges>(
                string.Format("[{0}].[GetResourceChanges](@mapId)", this.GetType().Name), mapIdParameter);
        }

        [DbFunction("RdbmsDataContext", "GetSoftwareChanges")]
        public IQueryable<SoftwareChanges> GetSoftwareChanges(int? mapId, string action)
        {
            var mapIdParameter = new System.Data.Entity.Core.Objects.ObjectParameter("mapId", typeof(int?));
            mapIdParameter.Value = mapId;

            // The action string is passed to the store function without validation or conversion.
            var actionParameter = new System.Data.Entity.Core.Objects.ObjectParameter("action", typeof(string));
            actionParameter.Value = action;

            return (this as IObjectContextAdapter).ObjectContext.CreateQuery<SoftwareChanges>(
                string.Format("[{0}].[GetSoftwareChanges](@mapId,@action)", this.GetType().Name), mapIdParameter, actionParameter);
        }

#endregion

#region Model Creation

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The base class builds its part of the model first; the schema, configurations and
            // conventions below are added after it.
            base.OnModelCreating(modelBuilder);

            // Any entity or function without an explicit schema is placed in the
            // "securitydashboard" schema from Config.
            modelBuilder.HasDefaultSchema(Config.DefaultSchema);

            // Each configuration class holds the Fluent API mapping for one entity; an entity with
            // no registered configuration is mapped by convention only.
            modelBuilder.Configurations.Add(new UserConfiguration());
            modelBuilder.Configurations.Add(new UserGroupConfiguration());
            modelBuilder.Configurations.Add(new UserUserGroupConfiguration());
            modelBuilder.Configurations.Add(new DashboardConfiguration());
            modelBuilder.Configurations.Add(new SharedDashboardTokenConfiguration());
            modelBuilder.Configurations.Add(new WidgetConfiguration());
            modelBuilder.Configurations.Add(new DeviceConfiguration());
            modelBuilder.Configurations.Add(new DeviceOnMapConfiguration());
            modelBuilder.Configurations.Add(new DeviceCounterConfiguration());
            modelBuilder.Configurations.Add(new DeviceServiceConfiguration());
            modelBuilder.Configurations.Add(new BandwidthConsumerConfiguration());
            modelBuilder.Configurations.Add(new BlockadeViolationConfiguration());
            modelBuilder.Configurations.Add(new PrintsOutSummaryConfiguration());
            modelBuilder.Configurations.Add(new ApplicationGroupConfiguration());
            modelBuilder.Configurations.Add(new AlertsGeneratedConfiguration());
            modelBuilder.Configurations.Add(new DgDeviceConfiguration());
            modelBuilder.Configurations.Add(new DgDeviceAuditConfiguration());
            modelBuilder.Configurations.Add(new DgDeviceFilesAuditConfiguration());
            modelBuilder.Configurations.Add(new HandlerEventConfiguration());
            modelBuilder.Configurations.Add(new EventConfiguration());

            /** IMPORTANT * Do not change this order!!*/
            modelBuilder.Conventions.Add(new FunctionsConvention<RdbmsDataContext>(Config.DefaultSchema));
            modelBuilder.Conventions.Add(new NonPublicColumnConvention());

            // The five function result types are registered as complex types, so they get no key
            // or table of their own; the store-function convention needs them in the model to
            // describe each function's returned rows.
            modelBuilder.ComplexType<ApplicationUsageRanking>();
            modelBuilder.ComplexType<ProcessUsageRanking>();
            modelBuilder.ComplexType<SoftwareChanges>();
            modelBuilder.ComplexType<ResourceChanges>();
            modelBuilder.ComplexType<HardwareChanges>();

        }
#endregion

    }
}
