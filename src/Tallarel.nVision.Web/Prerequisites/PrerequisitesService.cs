/*
 * Reads and sets PostgreSQL triggers on the public applicationstimeline, pagestimeline and icons
 * tables through raw SQL on the business view data context. The check loads every non-internal
 * trigger from pg_trigger and filters the list in memory. The switch issues one ALTER TABLE per
 * table, each naming one trigger.
 */
using Tallarel.BusinessView.DataContext;
using Tallarel.nVision.Web.DomainCore.Logging;
using System;
using System.Data.SqlClient;
using System.Linq;

namespace Tallarel.nVision.Web.Prerequisites
{
    /// <summary>
    /// Row shape for the catalog query; the property names match the column aliases, so SqlQuery
    /// can map each row.
    /// </summary>
    public class DataTransferTriggerState
    {
        public string NamespaceName { get; set; }
        public string TableName { get; set; }
        public string TriggerName { get; set; }
        /// <summary>
        /// Look Up on https://www.postgresql.org/docs/current/catalog-pg-trigger.html 
        /// </summary>
        public string TriggerState { get; set; }
    }

    internal class PrerequisitesService : IPrerequisitesService
    {
        private static string _currentTriggerListInDatabaseDQL = @"
            SELECT pn.nspname as NamespaceName, pc.relname as TableName, pt.tgname as TriggerName, pt.tgenabled::varchar as TriggerState
            FROM pg_trigger pt
            JOIN pg_class pc ON pt.tgrelid = pc.oid
            JOIN pg_namespace pn ON pn.oid = pc.relnamespace
            WHERE pt.tgisinternal = false";

        /// <summary>
        /// Lower-case names are compared exactly with pg_class.relname; these are the same three
        /// tables that SwitchDataTransferTrigger alters.
        /// </summary>
        private static string[] _nVisionTablesWithTriggers = new string[] { "applicationstimeline", "pagestimeline", "icons" };

        private readonly RdbmsDataContext _businessViewContext;
        private readonly ILogger _logger;

        public PrerequisitesService(
            RdbmsDataContext businessViewContext,
            ILoggerFactory loggerFactory)
        {
            _businessViewContext = businessViewContext;
            _logger = loggerFactory.Get();
        }

        /// <summary>
        /// The triggers count as enabled unless a matching trigger has state 'D', and any trigger
        /// on these tables counts, whatever its name. With no matching trigger at all, Any is false
        /// and the method reports enabled.
        /// </summary>
        public bool AreDataTransferTriggersEnabled()
        {
            var triggerList = _businessViewContext.Database
                .SqlQuery<DataTransferTriggerState>(_currentTriggerListInDatabaseDQL)
                .ToList();

            //'D' = disabled
            //‘O’ = trigger fires in “origin” and “local” replication modes (default)
            var areDataTransferTriggersEnabled = triggerList
                .Where(t => t.NamespaceName == "public" && _nVisionTablesWithTriggers.Contains(t.TableName))
                .Any(t => t.TriggerState == "D");

            _logger.Info($"{nameof(AreDataTransferTriggersEnabled)} | Triggers are {(areDataTransferTriggersEnabled ? "DISABLED" : "ENABLED")}");

            // The local is true when some trigger is disabled, which is what the log line reports,
            // so the result is its negation.
            return !areDataTransferTriggersEnabled;
        }

        public void SwitchDataTransferTrigger(bool isTriggerActive)
        {
            // Only one of these two keywords is interpolated into the statements below.
            string triggerStateSql = isTriggerActive ? "ENABLE" : "DISABLE";
            _logger.Info($"{nameof(SwitchDataTransferTrigger)} executed | Set internal triggers as {triggerStateSql}");

            _businessViewContext.Database.ExecuteSqlCommand($@"ALTER TABLE public.pagestimeline {triggerStateSql} TRIGGER trig_pagestimeline_synchronize_to_bv");
            _businessViewContext.Database.ExecuteSqlCommand($@"ALTER TABLE public.applicationstimeline {triggerStateSql} TRIGGER trig_applicationstimeline_synchronize_to_bv");
            _businessViewContext.Database.ExecuteSqlCommand($@"ALTER TABLE public.icons {triggerStateSql} TRIGGER trig_icons_synchronize_to_bv");
        }
    }
}
