/*
 * Creates the Quartz job-store tables in PostgreSQL when they are missing. Create sends them all
 * as one Npgsql command. Every statement uses CREATE TABLE IF NOT EXISTS, so calling Create again
 * changes nothing, and a table that already exists with other columns is left as it is. The names
 * carry no schema, so PostgreSQL makes them in the first schema of the connection's search path.
 */
using Npgsql;

namespace Tallarel.nVision.Web.Scheduler
{
    /// <summary>
    /// The tables of Quartz's database job store, made in the connection's search path (the
    /// module's schema) when they are missing.
    /// </summary>
    internal static class QuartzTables
    {
        /// <summary>
        /// Statement order follows the foreign keys: qrtz_job_details comes before qrtz_triggers,
        /// which comes before the four trigger detail tables that reference it. Every key starts
        /// with sched_name, so several scheduler names can share one set of tables. The detail
        /// tables cascade on delete, so removing a qrtz_triggers row removes its detail row. The
        /// key from qrtz_triggers to qrtz_job_details has no cascade, so a job row cannot be
        /// deleted while a trigger still references it.
        /// </summary>
        private const string Sql = @"
CREATE TABLE IF NOT EXISTS qrtz_job_details (
    sched_name TEXT NOT NULL, job_name TEXT NOT NULL, job_group TEXT NOT NULL, description TEXT,
    job_class_name TEXT NOT NULL, is_durable BOOL NOT NULL, is_nonconcurrent BOOL NOT NULL,
    is_update_data BOOL NOT NULL, requests_recovery BOOL NOT NULL, job_data BYTEA,
    PRIMARY KEY (sched_name, job_name, job_group));
CREATE TABLE IF NOT EXISTS qrtz_triggers (
    sched_name TEXT NOT NULL, trigger_name TEXT NOT NULL, trigger_group TEXT NOT NULL,
    job_name TEXT NOT NULL, job_group TEXT NOT NULL, description TEXT, next_fire_time BIGINT,
    prev_fire_time BIGINT, priority INTEGER, trigger_state TEXT NOT NULL, trigger_type TEXT NOT NULL,
    start_time BIGINT NOT NULL, end_time BIGINT, calendar_name TEXT, misfire_instr SMALLINT, job_data BYTEA,
    PRIMARY KEY (sched_name, trigger_name, trigger_group),
    FOREIGN KEY (sched_name, job_name, job_group) REFERENCES qrtz_job_details (sched_name, job_name, job_group));
CREATE TABLE IF NOT EXISTS qrtz_simple_triggers (
    sched_name TEXT NOT NULL, trigger_name TEXT NOT NULL, trigger_group TEXT NOT NULL,
    repeat_count BIGINT NOT NULL, repeat_interval BIGINT NOT NULL, times_triggered BIGINT NOT NULL,
    PRIMARY KEY (sched_name, trigger_name, trigger_group),
    FOREIGN KEY (sched_name, trigger_name, trigger_group) REFERENCES qrtz_triggers (sched_name, trigger_name, trigger_group) ON DELETE CASCADE);
CREATE TABLE IF NOT EXISTS qrtz_simprop_triggers (
    sched_name TEXT NOT NULL, trigger_name TEXT NOT NULL, trigger_group TEXT NOT NULL,
    str_prop_1 TEXT, str_prop_2 TEXT, str_prop_3 TEXT, int_prop_1 INTEGER, int_prop_2 INTEGER,
    long_prop_1 BIGINT, long_prop_2 BIGINT, dec_prop_1 NUMERIC, dec_prop_2 NUMERIC,
    bool_prop_1 BOOL, bool_prop_2 BOOL, time_zone_id TEXT,
    PRIMARY KEY (sched_name, trigger_name, trigger_group),
    FOREIGN KEY (sched_name, trigger_name, trigger_group) REFERENCES qrtz_triggers (sched_name, trigger_name, trigger_group) ON DELETE CASCADE);
CREATE TABLE IF NOT EXISTS qrtz_cron_triggers (
    sched_name TEXT NOT NULL, trigger_name TEXT NOT NULL, trigger_group TEXT NOT NULL,
    cron_expression TEXT NOT NULL, time_zone_id TEXT,
    PRIMARY KEY (sched_name, trigger_name, trigger_group),
    FOREIGN KEY (sched_name, trigger_name, trigger_group) REFERENCES qrtz_triggers (sched_name, trigger_name, trigger_group) ON DELETE CASCADE);
CREATE TABLE IF NOT EXISTS qrtz_blob_triggers (
    sched_name TEXT NOT NULL, trigger_name TEXT NOT NULL, trigger_group TEXT NOT NULL, blob_data BYTEA,
    PRIMARY KEY (sched_name, trigger_name, trigger_group),
    FOREIGN KEY (sched_name, trigger_name, trigger_group) REFERENCES qrtz_triggers (sched_name, trigger_name, trigger_group) ON DELETE CASCADE);
CREATE TABLE IF NOT EXISTS qrtz_calendars (
    sched_name TEXT NOT NULL, calendar_name TEXT NOT NULL, calendar BYTEA NOT NULL,
    PRIMARY KEY (sched_name, calendar_name));
CREATE TABLE IF NOT EXISTS qrtz_paused_trigger_grps (
    sched_name TEXT NOT NULL, trigger_group TEXT NOT NULL,
    PRIMARY KEY (sched_name, trigger_group));
CREATE TABLE IF NOT EXISTS qrtz_fired_triggers (
    sched_name TEXT NOT NULL, entry_id TEXT NOT NULL, trigger_name TEXT NOT NULL, trigger_group TEXT NOT NULL,
    instance_name TEXT NOT NULL, fired_time BIGINT NOT NULL, sched_time BIGINT NOT NULL, priority INTEGER NOT NULL,
    state TEXT NOT NULL, job_name TEXT, job_group TEXT, is_nonconcurrent BOOL NOT NULL, requests_recovery BOOL,
    PRIMARY KEY (sched_name, entry_id));
CREATE TABLE IF NOT EXISTS qrtz_scheduler_state (
    sched_name TEXT NOT NULL, instance_name TEXT NOT NULL, last_checkin_time BIGINT NOT NULL, checkin_interval BIGINT NOT NULL,
    PRIMARY KEY (sched_name, instance_name));
CREATE TABLE IF NOT EXISTS qrtz_locks (
    sched_name TEXT NOT NULL, lock_name TEXT NOT NULL,
    PRIMARY KEY (sched_name, lock_name));";

        public static void Create(string connectionString)
        {
            // The connection and the command are disposed when the block ends, also when Open or
            // the script throws. The exception is not caught and reaches the caller.
            using (var connection = new NpgsqlConnection(connectionString))
            using (var command = new NpgsqlCommand(Sql, connection))
            {
                connection.Open();
                // The whole script goes as one command text, which Npgsql splits into its
                // statements. The returned row count is not used.
                command.ExecuteNonQuery();
            }
        }
    }
}
