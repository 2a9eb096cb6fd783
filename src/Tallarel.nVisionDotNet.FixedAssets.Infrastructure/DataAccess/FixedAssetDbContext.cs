/*
 * Entity Framework Core context for the fixed asset module. It exposes sets for assets, their
 * statuses, types and type folders, plus the interoperability users, ongoing absences, devices and
 * departments. It builds its model under one default schema and applies the configuration classes
 * found in its own assembly.
 */
using Tallarel.nVisionDotNet.FixedAssets.App;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.DbContexts;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Interoperability;
using Device = Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Interoperability.Device;

namespace Tallarel.nVisionDotNet.FixedAssets.Infrastructure.DataAccess
{
    public class FixedAssetDbContext(
        DbContextOptions<FixedAssetDbContext> options,
        CallContext callContext)
        : BaseDbContext<FixedAssetDbContext>(options, callContext), IFixedAssetDbContext
    {
        public const string DefaultSchema = "fixedasset";

        /// <summary>
        /// The `= null!` initializers only silence nullable warnings, since the DbContext base
        /// assigns these set properties when the context is constructed.
        /// </summary>
        public DbSet<FixedAsset> FixedAssets { get; set; } = null!;
        public DbSet<FixedAssetStatus> FixedAssetStatuses { get; set; } = null!;
        public DbSet<FixedAssetType> FixedAssetTypes { get; set; } = null!;
        public DbSet<FixedAssetTypeFolder> FixedAssetTypeFolders { get; set; } = null!;

        public DbSet<User> Users { get; set; } = null!;
        public DbSet<OngoingAbsence> OngoingAbsences { get; set; } = null!;
        public DbSet<Device> Devices { get; set; } = null!;
        public DbSet<Department> Departments { get; set; } = null!;

        protected override void OnModelCreating(ModelBuilder builder)
        {
            // The base model is set up first, so the schema and this module's configurations are
            // applied on top of it.
            base.OnModelCreating(builder);
            // Tables without an explicit schema land in "fixedasset", and
            // ServiceCollectionExtensions reuses this constant for the migrations history table.
            builder.HasDefaultSchema(DefaultSchema);
            // Only configuration types whose namespace starts with the module prefix are applied,
            // and `== true` excludes types with a null namespace.
            builder.ApplyConfigurationsFromAssembly(typeof(FixedAssetDbContext).Assembly, t => t.Namespace?.StartsWith("Tallarel.nVisionDotNet.FixedAssets.") == true);
        }
    }
}
