/*
 * Copies one calendar day of raw application and website activity from the public source tables
 * into the businessview raw tables, with one INSERT … SELECT per table. Import runs both inserts
 * in a single transaction, applications first, so a day is either fully written or not at all.
 * Failures are rolled back and logged rather than thrown, so a caller looping over days carries on
 * with the next one.
 */
using System;
using System.Diagnostics;

using Tallarel.BusinessView.DataContext;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.BusinessView.ActivitiesImporter
{
    public class SingleDayImporter : ISingleDayImporter
    {
        private readonly RdbmsDataContext _businessViewContext;
        private readonly ILogger _logger;

        /// <summary>
        /// Only users with a non-null fitemid and account type 1 are copied. Left joins keep
        /// activity whose file or dictionary rows are missing, and those fields become empty
        /// strings. The file name falls back to the dictionary name only when both the original
        /// file name and the product name are blank after trimming; for example, '' and '' gives
        /// LOWER(TRIM(name)).
        /// </summary>
        private readonly string InsertApplicationSQL = @"INSERT INTO businessview.""RawApplicationActivities"" (
            ""UserId"",
            ""StartOf"",
            ""Length"",
            ""OriginalFileName"",
            ""ProductName"",
            ""Company"",
            ""Description"",
            ""Title"",
            ""Private""
            )
            SELECT
            u.fitemid,
            ((a.DATE + a.TIME)::timestamp with time zone) at time zone 'utc',
            a.length* (INTERVAL '1 second'),
            CASE
		        WHEN (LOWER(TRIM(COALESCE(fd.originalfilename, '')))<>'' OR LOWER(TRIM(COALESCE(fd.productname, '')))<>'' ) THEN LOWER(TRIM(COALESCE(fd.originalfilename, '')))
		        ELSE LOWER(TRIM(COALESCE(fd.name, '')))
	        END,
            LOWER(TRIM(COALESCE(fd.productname, ''))),
            LOWER(TRIM(COALESCE(cd.name, ''))),
            TRIM(COALESCE(fd.description,'')),
            COALESCE(a.titles, ''),
            a.private
            FROM PUBLIC.applicationstimeline a
            LEFT JOIN PUBLIC.FILE f ON f.fileid = a.exeid
            LEFT JOIN PUBLIC.filedictionary fd ON fd.filedictionaryid = f.filedictionaryid
            LEFT JOIN PUBLIC.companydictionary cd ON cd.companydictionaryid = fd.companydictionaryid
            JOIN PUBLIC.users u ON a.userid = u.id
            WHERE
            u.fitemid IS NOT NULL AND
            u.accounttype =1 AND
            a.date = {0}::date";

        /// <summary>
        /// Uses the same user filter as the application insert. The title falls back to the
        /// address, then to an empty string, and the host is the lowered, trimmed address.
        /// </summary>
        private readonly string InsertWebsiteSQL = @"INSERT INTO businessview.""RawWebsiteActivities"" (
	            ""UserId"",
	            ""StartOf"",
	            ""Length"",
	            ""Host"",
	            ""Title"",
                ""ApplicationActivityId"",
                ""Private""
	            )
                SELECT
                    u.fitemid,
                    ((p.DATE + p.TIME)::timestamp with time zone) at time zone 'utc',
                    p.length * (INTERVAL '1 second'),
                    LOWER(TRIM(COALESCE(w.address, ''))),
                    COALESCE(p.title::TEXT, w.address::TEXT, ''),
                    p.applicationstimelineuniqueid,
                    p.private
                FROM PUBLIC.pagestimeline p
                LEFT JOIN PUBLIC.webaddresses w ON w.id = p.addressid
                JOIN PUBLIC.users u ON p.userid = u.id
                WHERE
                u.fitemid IS NOT NULL AND
                u.accounttype =1 AND
                p.DATE = {0}::date";

        public SingleDayImporter(RdbmsDataContext businessViewContext, ILoggerFactory loggerFactory)
        {
            _businessViewContext = businessViewContext;
            _logger = loggerFactory.Get();
        }

        public void Import(DateTime date)
        {
            // Set to 3600 seconds, so a long bulk insert for one day is not cut off by a shorter
            // default command timeout.
            _businessViewContext.Database.CommandTimeout = (int)TimeSpan.FromHours(1).TotalSeconds;

            using (var transaction = _businessViewContext.Database.BeginTransaction())
            {
                try
                {
                    var stopwatch = Stopwatch.StartNew();
                    _logger.Info($"Importing activity from {date}");

                    ImportApplications(date);
                    ImportWebsites(date);

                    transaction.Commit();
                    _logger.Info($"Importing activity from {date} completed in {stopwatch.Elapsed.TotalSeconds} s");
                }
                catch (Exception e)
                {
                    // The exception is not rethrown, so neither table keeps a partial day and the
                    // caller proceeds.
                    transaction.Rollback();
                    _logger.Error($"Import single day activity error: {e.Message}");
                }
            }
        }

        private void ImportApplications(DateTime importDate)
        {
            // The day's date is passed as the value of the {0} placeholder and compared against
            // a.date after the ::date cast.
            _businessViewContext.Database.ExecuteSqlCommand(InsertApplicationSQL, importDate.Date);
            _logger.Info($"[SingleDayImporter] Import applications from {importDate}. Done.");
        }

        private void ImportWebsites(DateTime importDate)
        {
            _businessViewContext.Database.ExecuteSqlCommand(InsertWebsiteSQL, importDate.Date);
            _logger.Info($"[SingleDayImporter] Import websites from {importDate}. Done.");
        }
    }
}
