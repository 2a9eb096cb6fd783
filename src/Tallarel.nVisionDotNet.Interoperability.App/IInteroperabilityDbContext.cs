/*
 * Exposes the application's Entity Framework Core sets for users, groups, departments, devices,
 * settings and user device permissions, plus two raw SQL query entry points.
 */
using Tallarel.nVisionDotNet.Interoperability.Domain.Departments;
using Tallarel.nVisionDotNet.Interoperability.Domain.Devices;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace Tallarel.nVisionDotNet.Interoperability.App;

/// <summary>
/// Defines the database context for the Interoperability application.
/// </summary>
public interface IInteroperabilityDbContext
{
    DbSet<User> Users { get; }
    DbSet<UserGroup> UserGroups { get; }
    DbSet<Department> Departments { get; }
    DbSet<Device> Devices { get; }
    DbSet<UserSetting> UserSettings { get; }
    DbSet<UserDevicePermission> UserDevicePermissions { get; }
    /// <summary>
    /// With the FormattableString overload, EF Core turns interpolated values into SQL parameters.
    /// The raw overload takes the SQL text as given, with separate parameters.
    /// </summary>
    IQueryable<T> SqlQuery<T>(FormattableString sql);
    IQueryable<T> SqlQueryRaw<T>(string sql, params object[] parameters);
}
