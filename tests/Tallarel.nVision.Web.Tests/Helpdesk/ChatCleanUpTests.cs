/*
 * Runs CleanUpService with a chat clean-up config, a module set with chat on, and a Database class
 * that records each partitioned bulk delete and each raw SQL command. The recorded calls are
 * checked in three cases: default mode, ConnectProMode, and a config whose ToRun is false. One
 * Database object serves as both the bulk repository and the raw SQL context, so all calls land in
 * the same lists.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Threading.Tasks;
using Npgsql;
using Tallarel.Core.App.Service.Utils.Log;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.Helpdesk.CleanUp;
using Tallarel.Helpdesk.CleanUp.Config;
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.nVision.Web.DomainCore;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// The clean-up switch of the service deletes the chat history older than the configured days.
    /// </summary>
    public class ChatCleanUpTests
    {
        /// <summary>
        /// Acts both as a single clean-up entry and as the config that lists it. Its settings are
        /// written through the indexer under the keys NumberOfDays, ToRun and Type.
        /// </summary>
        private class Config : CleanUpConfig, ICleanUpConfig
        {
            public Config(int days, bool toRun)
            {
                this["NumberOfDays"] = days;
                this["ToRun"] = toRun;
                this["Type"] = ConfigType.Chat;
            }

            public IEnumerable<CleanUpConfig> CleanUpConfigs => new[] { this };
        }

        /// <summary>
        /// Chat always enabled and no active-modules value. ConnectProMode is settable so the
        /// second case can switch it on.
        /// </summary>
        private class Modules : IActiveModulesConfig
        {
            public NVisionActiveModules? NVisionActiveModules => null;
            public bool ChatIsEnabled => true;
            public bool ConnectProMode { get; set; }
        }

        private class Database : IBulkSqlRepository, IRawSqlContext
        {
            /// <summary>
            /// One entry per bulk delete, with the cutoff date, the table and the type-value list,
            /// in call order.
            /// </summary>
            public readonly List<(DateTime Before, string Table, List<string> KeptOrDeletedTypes)> Bulk = new List<(DateTime, string, List<string>)>();
            public readonly List<string> Sql = new List<string>();

            /// <summary>
            /// Records the call and returns 0 rows; the column names and the row limit are not
            /// kept.
            /// </summary>
            public int BulkDeleteParticion(DateTime startDate, string entityName, string creationDateColumnName, string typeColumnName, List<string> typeColumnValueList, int selectRowsLimit)
            {
                Bulk.Add((startDate, entityName, typeColumnValueList));
                return 0;
            }

            public int ExecuteSqlCommand(string sql, List<NpgsqlParameter> parameters = null) { Sql.Add(sql); return 0; }
            public void SetRawCommandTimeout() { }
            /// <summary>
            /// Reads are not expected during clean-up; any call throws.
            /// </summary>
            public DbRawSqlQuery<T> GetReader<T>(string sql, List<NpgsqlParameter> parameters) => throw new NotSupportedException();
            public Task<IEnumerable<T>> RawSqlQueryAsync<T>(string sql) => throw new NotSupportedException();
        }

        [Fact]
        public void ChatCleanUp_DeletesOlderMessages_KeepingGroupMessagesOutsideConnectPro()
        {
            var database = new Database();
            // StartCleanUp's result is compared to 0.
            var result = new CleanUpService(new Config(30, true), database, database, new NLogLoggerFactory(), new Modules()).StartCleanUp();

            Assert.Equal(0, result);
            // Three bulk deletes are expected, in this table order.
            Assert.Equal(new[] { "PrivateMessages", "RoomEvents", "BusEvents" }, database.Bulk.Select(b => b.Table).ToArray());
            // The cutoff for 30 days is midnight of today's UTC date minus 30 days, not the
            // current time minus 30 days.
            Assert.All(database.Bulk, b => Assert.Equal(DateTime.UtcNow.Date.AddDays(-30), b.Before));
            // The second delete, on RoomEvents, gets exactly these two type names.
            Assert.Equal(new[] { "MessageEvent", "TitleChangedEvent" }, database.Bulk[1].KeptOrDeletedTypes.ToArray());
            Assert.Contains("Tallarel.Helpdesk.Chat.DomainEvents.NewMessageAdded", database.Bulk[2].KeptOrDeletedTypes);
            // Three raw SQL commands are expected besides the bulk deletes.
            Assert.Equal(3, database.Sql.Count);

            var connectPro = new Database();
            new CleanUpService(new Config(30, true), connectPro, connectPro, new NLogLoggerFactory(), new Modules { ConnectProMode = true }).StartCleanUp();
            // In ConnectProMode the RoomEvents delete gets an empty type list.
            Assert.Empty(connectPro.Bulk[1].KeptOrDeletedTypes);

            var disabled = new Database();
            new CleanUpService(new Config(30, false), disabled, disabled, new NLogLoggerFactory(), new Modules()).StartCleanUp();
            // With ToRun false, no bulk delete is made.
            Assert.Empty(disabled.Bulk);
        }
    }
}
