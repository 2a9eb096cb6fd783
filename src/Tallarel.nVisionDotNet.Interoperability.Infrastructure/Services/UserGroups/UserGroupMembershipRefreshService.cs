/*
 * Rebuilds user-to-group membership data by calling the stored procedure
 * interoperability.proc_userallgroups_refresh with an optional user id and an optional group id.
 */
using System.Data;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Services;
using Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.DbContexts;
using Microsoft.EntityFrameworkCore;
using Npgsql;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.Services.UserGroups;

internal class UserGroupMembershipRefreshService(InteroperabilityDbContext interoperabilityDbContext) : IUserGroupMembershipRefreshService
{
    public async Task SyncUserGroupMembershipsAsync(int? userId, int? groupId)
    {
        // If at least one id is given, both are sent as parameters and a missing one becomes
        // DBNull; for example, userId 5 with groupId null calls the procedure with (5, NULL).
        if (userId.HasValue || groupId.HasValue)
        {
            await interoperabilityDbContext.Database.ExecuteSqlRawAsync("CALL interoperability.proc_userallgroups_refresh(@UserId, @GroupId)",
            [
                new NpgsqlParameter()
                {
                    // The explicit Int32 type keeps the parameter typed even when its value is
                    // DBNull.
                    DbType = DbType.Int32,
                    Value = (object?)userId ?? System.DBNull.Value,
                    ParameterName = "UserId",
                    IsNullable = true
                },
                new NpgsqlParameter()
                {
                    DbType = DbType.Int32,
                    Value = (object?)groupId ?? System.DBNull.Value,
                    ParameterName = "GroupId",
                    IsNullable = true
                }
            ]);
        }
        else
        {
            // With neither id, both arguments are literal NULLs, the same call the parameter path
            // would make with two DBNulls.
            await interoperabilityDbContext.Database.ExecuteSqlRawAsync("CALL interoperability.proc_userallgroups_refresh(NULL, NULL)");
        }
    }
}
