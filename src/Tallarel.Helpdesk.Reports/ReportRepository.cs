/*
 * Stages changes to Report entities in the reports context, keyed by checksum, and leaves saving
 * to the unit of work. Checksums of added, re-queued and deleted reports are collected in two
 * lists that callers can read after the changes are staged. Get and TryGet look reports up with
 * Find, GetAsync queries by CheckSum, and GetAll returns a query ordered by creation date. Update
 * changes only the properties its updater marks as needing an update.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using ArgumentException = Tallarel.nVision.Web.Exceptions.ArgumentExceptions;
using ArgumentNullException = Tallarel.nVision.Web.Exceptions.ArgumentNullExceptions;

namespace Tallarel.Helpdesk.Reports
{
    public class ReportRepository :
        IReportRepository
    {
        /// <summary>
        /// Sorts ascending by CreationDate, so GetAll lists the oldest reports first.
        /// </summary>
        private readonly Expression<Func<Report, DateTime>> _defaultOrder = report => report.CreationDate;
        private readonly IReportsContext _reportsContext;
        private readonly System.Collections.Generic.List<string> _addedReports;
        private readonly System.Collections.Generic.List<string> _removedReports;

        public ReportRepository(IReportsContext reportsContext)
        {
            _reportsContext = reportsContext;
            _addedReports = new System.Collections.Generic.List<string>();
            _removedReports = new System.Collections.Generic.List<string>();
        }

        public System.Collections.Generic.IEnumerable<string> AddedReports => _addedReports;
        public System.Collections.Generic.IEnumerable<string> RemovedReports => _removedReports;

        public void Add(Report report)
        {
            Require.NotEmpty(report, () => new ArgumentNullException<Report>("Report is null", ExceptionType.Undefined));
            Require.NotEmpty(report.CheckSum, () => new ArgumentNullException<Report>("Report checksum is null or empty", ExceptionType.Undefined));
            Require.NotEmpty(report.RequestJson, () => new ArgumentNullException<Report>("Report request json is null or empty", ExceptionType.Undefined));
            // A report whose checksum already exists is rejected, which is what makes identical
            // requests share one report.
            Require.IsFalse(_reportsContext.Reports.Any(c=> c.CheckSum == report.CheckSum),
                () => new ArgumentException<Report>($"Report '{report.CheckSum}' already exist", ExceptionType.Undefined));

            _reportsContext.Reports.Add(report);
            _addedReports.Add(report.CheckSum);
        }

        public void Delete(string pkey)
        {
            // Get throws NotFoundException for an unknown key, so nothing is removed or recorded
            // in that case.
            var report = Get(pkey);
            _reportsContext.Reports.Remove(report);
            _removedReports.Add(report.CheckSum);
        }

        public Report Get(string pkey)
        {
            // Find returns null for an unknown key; Get turns that into NotFoundException, while
            // TryGet returns false instead.
            var report = _reportsContext.Reports.Find(pkey);
            if (report == null)
            {
                throw new NotFoundException<Report>(pkey, ExceptionType.Undefined);
            }

            return report;
        }

        public async Task<Report> GetAsync(string pkey)
        {
            try
            {
                // FirstAsync throws InvalidOperationException when nothing matches. That exception
                // is mapped to the same NotFoundException that Get throws.
                return await _reportsContext.Reports.FirstAsync(r => r.CheckSum == pkey);
            }
            catch (System.InvalidOperationException)
            {
                throw new NotFoundException<Report>(pkey, ExceptionType.Undefined);
            }
        }

        public IQueryable<Report> GetAll()
        {
            // Returns an unexecuted query, so callers can add filters before it runs.
            return _reportsContext.Reports.OrderBy(_defaultOrder);
        }

        public bool TryGet(string pkey, out Report report)
        {
            report = _reportsContext.Reports.Find(pkey);
            return report != null;
        }

        public void Update(ReportUpdater updater)
        {
            // An unknown Id throws here, before any property is changed.
            var report = Get(updater.Id);

            // Only flagged properties are applied; ReportProcessor's InProgress and Failed
            // updaters set only the status, so an existing ResultJson is left as it is.
            if (updater.ResultJson.NeedsUpdate)
            {
                // An empty result is rejected, so a report's ResultJson is only ever replaced with
                // non-empty text.
                Require.NotEmpty((string)updater.ResultJson,
                    () => new ArgumentNullException<Report>("Report result json is null or empty",
                        ExceptionType.Undefined));
                report.ResultJson = updater.ResultJson.NewValue;
            }


            if (updater.ReportStatus.NeedsUpdate)
            {
                if (updater.ReportStatus.NewValue == ReportStatus.ToDo)
                {
                    // Moving a report back to ToDo records it as added again, alongside newly
                    // added reports.
                    _addedReports.Add(report.CheckSum);
                }
                report.ReportStatus = updater.ReportStatus.NewValue;
                // FinishDate is set only for the terminal states Finished and Failed and reset to
                // null for any other, so a re-queued report loses its old finish time.
                report.FinishDate = report.ReportStatus == ReportStatus.Finished || report.ReportStatus == ReportStatus.Failed
                    ? (DateTime?)SystemTime.UtcNow
                    : null;
            }
        }
    }
}
