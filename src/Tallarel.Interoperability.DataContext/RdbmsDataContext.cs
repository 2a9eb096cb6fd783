/*
 * Entity Framework 6 context for users, user groups, departments, devices and event-bus records,
 * using RdbmsConfiguration as its DbConfiguration. Both constructors that take a config turn it
 * into a connection string picked by a connection origin type. That type is either passed in
 * directly or mapped from an origin context's Origin. Both pass null as the base's second
 * argument. When the model is built, the base model comes first. Then the default schema is set
 * and the fluent mapping classes are registered.
 */
using System;
using System.Data.Entity;

using Tallarel.Core.DataContext;
using Tallarel.Core.DataContext.Configuration;
using Tallarel.Core.Domain.Model;
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.Core.Infra.EventBus.Configuration;
using Tallarel.Interoperability.DataContext.Configurations;
using Tallarel.Interoperability.DataContext.Configurations.EventBus;
using Tallarel.Interoperability.DataContext.Extensions;
using Tallarel.Interoperability.Domain;
using Tallarel.Interoperability.DomainModel.Departments;
using Tallarel.Interoperability.DomainModel.Devices;
using Tallarel.Interoperability.DomainModel.Users;
using Tallarel.Interoperability.Domain.Model.EventBus;


namespace Tallarel.Interoperability.DataContext
{
    [DbConfigurationType(typeof (RdbmsConfiguration))]
    public class RdbmsDataContext : BaseDataContext
    {
        /// <summary>
        /// EF6 design-time tooling creates contexts through a parameterless constructor. This one
        /// hands no config or connection string to the base.
        /// </summary>
        [Obsolete("Only for migration")]
        public RdbmsDataContext()
        {
        }

        /// <summary>
        /// Internal: converts originContext.Origin to a ConnectionOriginType before building the
        /// connection string.
        /// </summary>
        internal RdbmsDataContext(IRdbmsConfig rdbmsConfig, IOriginContext originContext)
            : base(rdbmsConfig.ToConnectionString(originContext.Origin.ToConnectionOriginType()), null, rdbmsConfig)
        {
        }

        public RdbmsDataContext(IRdbmsConfig rdbmsConfig, ConnectionOriginType connectionOriginType)
            : base(rdbmsConfig.ToConnectionString(connectionOriginType), null, rdbmsConfig)
        {
        }

        public DbSet<BusEvent> BusEvents { get; set; }

        public DbSet<HandlerEvent> HandlerEvents { get; set; }

        public DbSet<Department> Departments { get; set; }
        public DbSet<Device> Devices { get; set; }

        public DbSet<UserGroup> UserGroups { get; set; }
        public DbSet<User> Users { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);
            // Runs after the base call, so it overrides any default schema the base set. Tables
            // without an explicit schema land in Config.DefaultSchema.
            modelBuilder.HasDefaultSchema(Config.DefaultSchema);

            // Each entity and relation mapping must be registered here. A mapping class left out
            // would fall back to EF conventions.
            modelBuilder.Configurations.Add(new UserConfiguration());
            modelBuilder.Configurations.Add(new UserGroupConfiguration());
            modelBuilder.Configurations.Add(new UserUserGroupConfiguration());
            modelBuilder.Configurations.Add(new UserUserMergedConfiguration());
            modelBuilder.Configurations.Add(new UserUserSubordinateConfiguration());
            modelBuilder.Configurations.Add(new DepartmentConfiguration());
            modelBuilder.Configurations.Add(new DeviceConfiguration());
            modelBuilder.Configurations.Add(new HandlerEventConfiguration());
            modelBuilder.Configurations.Add(new EventConfiguration());
        }
    }
}
