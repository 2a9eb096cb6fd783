/*
 * Defines the Entity Framework model and unit of work for BusinessView data. One context class
 * exposes all entity sets and implements many narrow context interfaces, so code that needs only
 * applications, users, patterns or the event bus can depend on just that interface while sharing
 * one context instance. Connection strings are built from the database configuration and a
 * connection origin, either passed in directly or read from the current origin context.
 * OnModelCreating places the model under the fixed BusinessView schema and registers the per-type
 * fluent configurations.
 */
using System;
using System.Data.Common;
using Tallarel.BusinessView.Applications;
using Tallarel.BusinessView.Domain.Interface.RawActivity;
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.BusinessView.Settings;
using Tallarel.BusinessView.Websites;
using System.Data.Entity;
using Tallarel.BusinessView.DataContext.Configurations;
using Tallarel.BusinessView.DataContext.Configurations.EventBus;
using Tallarel.BusinessView.DataContext.Extensions;
using Tallarel.BusinessView.Domain;
using Tallarel.BusinessView.Domain.Interface.Utils;
using Tallarel.BusinessView.Domain.Interface.Utils.Email;
using Tallarel.BusinessView.Domain.Model.EventBus;
using Tallarel.BusinessView.Domain.Model.Utils;
using Tallarel.BusinessView.DomainModel.ActivityExceptions;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.AppIcons;
using Tallarel.BusinessView.DomainModel.Categories;
using Tallarel.BusinessView.DomainModel.Email;
using Tallarel.BusinessView.DomainModel.Pattern;
using Tallarel.BusinessView.DomainModel.ProductivityAlerts;
using Tallarel.BusinessView.DomainModel.ProductivitySuggestions;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.BusinessView.Icons;
using Tallarel.BusinessView.PrivateActivities;
using Tallarel.BusinessView.ProductivityAlerts.Context;
using Tallarel.BusinessView.ProductivitySuggestions;
using Tallarel.Core.DataContext.Configuration;

using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.Core.Domain.Entity.Utils.Email;
using Tallarel.Core.Infra.EventBus.Configuration;
using Tallarel.BusinessView.Categories;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.ActivityExceptions;
using Tallarel.BusinessView.Patterns.Context;
using Tallarel.nVision.Web.DomainCore.CultureContext;
using Tallarel.Core.DataContext;
using Tallarel.Core.Domain.Model;
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.Core.Domain.Interface.EventBus;

namespace Tallarel.BusinessView.DataContext
{
    using Application = Tallarel.BusinessView.DomainModel.Applications.Application;
    /// <summary>
    /// Entity Framework reads this attribute to load RdbmsConfiguration as its code-based
    /// configuration; only one such configuration can be active per app domain, so any other
    /// context loaded alongside must use the same one.
    /// </summary>
    [DbConfigurationType(typeof(RdbmsConfiguration))]
    public class RdbmsDataContext :
        BaseDataContext,
        IApplicationContext,
        IWebsiteContext,
        IUserApplicationActivityUnitContext,
        IUserWebsiteActivityUnitContext,
        IUserDailyApplicationActivityContext,
        IUserDailyWebsiteActivityContext,
        IRawActivityContext,
        ILocalUserContext,
        IEventsPersistenceContext<HandlerEvent, HandlerGroup>,
        ISettingsContext,
        IEmailDbContext,
        ICacheContext,
        ICategoriesContext,
        IActivityExceptionsContext,
        IApplicationPatternContext,
        IWebsitePatternContext,
        ICategoryPatternContext,
        IUserProductivityAlertsContext,
        IApplicationIconContext,
        IProductivitySuggestionContext,
        IPrivateActivityContext
    {
        /// <summary>
        /// Design-time migration tooling creates the context through this argument-less
        /// constructor, so the connection is whatever BaseDataContext's parameterless constructor
        /// selects; the Obsolete mark gives any other caller a compiler warning.
        /// </summary>
        [Obsolete("Only for migration")]
        public RdbmsDataContext()
        { }

        /// <summary>
        /// Lets tests hand in a ready connection, such as an in-memory Effort connection; the
        /// connection and the true flag go straight to BaseDataContext.
        /// </summary>
        [Obsolete("Only for testing with Effort")]
        public RdbmsDataContext(DbConnection connection) : base(connection, true)
        {

        }

        /// <summary>
        /// Maps the ambient origin to a ConnectionOriginType and builds the connection string for
        /// that origin; null and the configuration are forwarded as the remaining base arguments.
        /// </summary>
        internal RdbmsDataContext(IRdbmsConfig rdbmsConfig, IOriginContext originContext) : base(rdbmsConfig.ToConnectionString(originContext.Origin.ToConnectionOriginType(), false), null, rdbmsConfig)
        {

        }

        /// <summary>
        /// Same as the overload above but with the origin type supplied directly; MigrationService
        /// uses it with ConnectionOriginType.Migration. Both are internal, so only this assembly or
        /// its friend assemblies can build a context from configuration.
        /// </summary>
        internal RdbmsDataContext(IRdbmsConfig rdbmsConfig, ConnectionOriginType connectionOriginType) : base(rdbmsConfig.ToConnectionString(connectionOriginType, false), null, rdbmsConfig)
        {

        }

        /// <summary>
        /// Entity Framework discovers each set property when it builds the model and, because the
        /// setters are public, assigns the set instances when the context is constructed; dropping
        /// a property here does not drop an entity whose configuration is still registered below.
        /// </summary>
        public DbSet<BusEvent> BusEvents { get; set; }
        public DbSet<HandlerEvent> HandlerEvents { get; set; }
        public DbSet<ActivityException> ActivityExceptions { get; set; }
        public DbSet<ApplicationDescription> ApplicationDescriptions { get; set; }
        public DbSet<ApplicationIcon> ApplicationIcons { get; set; }
        public DbSet<ApplicationPattern> ApplicationPatterns { get; set; }
        public DbSet<Application> Applications { get; set; }
        public DbSet<CacheEntry> CacheEntries { get; set; }
        public DbSet<Category> Categories { get; set; }
        public DbSet<CategoryPattern> CategoryPatterns { get; set; }
        /// <summary>
        /// IDbSet properties with public setters are discovered and initialised the same way as
        /// DbSet ones, so these two email sets behave like the rest at runtime.
        /// </summary>
        public IDbSet<EmailStamp> EmailStamps { get; set; }
        public IDbSet<LocalEmailMessage> LocalMessages { get; set; }
        public DbSet<PrivateActivityUnit> PrivateActivityUnits { get; set; }
        public DbSet<ProductivitySuggestion> ProductivitySuggestions { get; set; }
        public DbSet<RawApplicationActivity> RawApplicationActivity { get; set; }
        public DbSet<RawWebsiteActivity> RawWebsiteActivities { get; set; }
        public DbSet<RawWebsiteActivitySuspended> RawWebsiteActivitySuspended { get; set; }
        public DbSet<LinkedApplicationActivity> LinkedApplicationActivities { get; set; }
        /// <summary>
        /// Qualified as Settings.Settings because a bare Settings inside this namespace resolves to
        /// the Tallarel.BusinessView.Settings namespace, not to the entity type.
        /// </summary>
        public DbSet<Settings.Settings> Settings { get; set; }
        public DbSet<UserApplicationActivityUnit> UserApplicationActivityUnits { get; set; }
        public DbSet<UserDailyApplicationActivity> UserDailyApplicationActivity { get; set; }
        public DbSet<UserDailyWebsiteActivity> UserDailyWebsiteActivity { get; set; }
        public DbSet<UserGroup> UserGroups { get; set; }
        public DbSet<UserProductivityAlert> UserProductivityAlerts { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<UserWebsiteActivityUnit> UserWebsiteActivityUnits { get; set; }
        public DbSet<WebsitePattern> WebsitePatterns { get; set; }
        public DbSet<Website> Websites { get; set; }


        /// <summary>
        /// Entity Framework calls this once per context type, when the model is first needed, and
        /// caches the built model; a mapping change here also needs a matching migration before the
        /// database agrees with it.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Lets BaseDataContext apply its own model setup before the BusinessView mappings are
            // added.
            base.OnModelCreating(modelBuilder);

            // Tables whose configuration names no schema go under Config.DefaultSchema, which is
            // businessview.
            modelBuilder.HasDefaultSchema(Config.DefaultSchema);

            // Each configuration object carries the fluent mapping for one type; they are grouped
            // by feature: users and groups, raw activity, applications, websites, event bus,
            // categories, email, activity exceptions, patterns, alerts, icons, suggestions and
            // private activity.
            modelBuilder.Configurations.Add(new UserConfiguration());
            modelBuilder.Configurations.Add(new UserDetailsConfiguration());

            modelBuilder.Configurations.Add(new UserGroupConfiguration());
            modelBuilder.Configurations.Add(new UserUserGroupConfiguration());
            modelBuilder.Configurations.Add(new UserUserSubordinateConfiguration());
            modelBuilder.Configurations.Add(new UserUserMergedConfiguration());

            modelBuilder.Configurations.Add(new ApplicationRawTimelineConfiguration());
            modelBuilder.Configurations.Add(new WebsiteRawTimelineConfiguration());
            modelBuilder.Configurations.Add(new LinkedApplicationActivityConfiguration());
            modelBuilder.Configurations.Add(new RawWebsiteActivitySuspendedConfiguration());

            modelBuilder.Configurations.Add(new ApplicationConfiguration());
            modelBuilder.Configurations.Add(new ApplicationUnitTimelineConfiguration());
            modelBuilder.Configurations.Add(new ApplicationDailyActivityConfiguration());

            modelBuilder.Configurations.Add(new WebsiteConfiguration());
            modelBuilder.Configurations.Add(new WebsiteUnitTimelineConfiguration());
            modelBuilder.Configurations.Add(new WebsiteDailyActivityConfiguration());

            modelBuilder.Configurations.Add(new EventConfiguration());
            modelBuilder.Configurations.Add(new HandlerEventConfiguration());

            modelBuilder.Configurations.Add(new CategoryConfiguration());

            modelBuilder.Configurations.Add(new EmailStampConfiguration());

            modelBuilder.Configurations.Add(new ActivityExceptionConfiguration());
            modelBuilder.Configurations.Add(new ApplicationsActivityExceptionConfiguration());
            modelBuilder.Configurations.Add(new WebsitesActivityExceptionConfiguration());

            modelBuilder.Configurations.Add(new ApplicationPatternConfiguration());
            modelBuilder.Configurations.Add(new WebsitePatternConfiguration());
            modelBuilder.Configurations.Add(new CategoryPatternConfiguration());

            modelBuilder.Configurations.Add(new UserProductivityAlertsConfiguration());

            modelBuilder.Configurations.Add(new AppIconConfiguration());

            modelBuilder.Configurations.Add(new ProductivitySuggestionConfiguration());
            modelBuilder.Configurations.Add(new ApplicationProductivitySuggestionConfiguration());
            modelBuilder.Configurations.Add(new WebsiteProductivitySuggestionConfiguration());
            modelBuilder.Configurations.Add(new PrivateActivityUnitConfiguration());

        }
    }
}
