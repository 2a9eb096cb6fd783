/*
 * Exposes the Entity Framework Core sets that the scripts application reads and writes: scripts,
 * categories, versions, execution results and their logs, seed history, users and device
 * permissions. Changes tracked on these sets reach the database only through SaveChangesAsync.
 */
using Microsoft.EntityFrameworkCore;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;
using Tallarel.nVisionDotNet.Scripts.App.Services.Seeds.Common.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Interoperability;

namespace Tallarel.nVisionDotNet.Scripts.App;

public interface IScriptDbContext
{
    DbSet<Script> Scripts { get; }
    DbSet<ScriptCategory> ScriptCategories { get; }
    DbSet<ScriptVersion> ScriptVersions { get; }
    DbSet<ScriptExecutionResult> ScriptExecutionResults { get; }
    DbSet<ScriptExecutionNVisionLog> ScriptExecutionNVisionLogs { get; }
    DbSet<SeedsHistory> SeedsHistory { get; }
    DbSet<User> Users { get; }
    DbSet<UserDevicePermission> UserDevicePermissions { get; }

    /// <summary>
    /// As in Entity Framework Core, the result is the number of entries written.
    /// </summary>
    Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);
}
