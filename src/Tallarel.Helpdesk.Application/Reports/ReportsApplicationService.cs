using System;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.Reports;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.nVision.Web.DateAndTime;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.Helpdesk.Application.Reports
{
    public class ReportsApplicationService : IReportsApplicationService
    {
        private readonly DateTimeZones _dateTimeZones;
        private readonly IJsonObjectSerializer _jsonObjectSerializer;
        private readonly IReportCheckSumProvider _reportCheckSumProvider;
        private readonly IReportRepository _reportRepository;
        /// <summary>
        /// Supplies ReportsServerTimeZone, the zone name that _dateTimeZones resolves into a
        /// TimeZoneInfo.
        /// </summary>
        private readonly IReportsConfig _reportsConfig;

        public ReportsApplicationService(IReportRepository reportRepository,
            IReportCheckSumProvider reportCheckSumProvider, IJsonObjectSerializer jsonObjectSerializer,
            IReportsConfig reportsConfig, DateTimeZones dateTimeZones)
        {
            _reportRepository = reportRepository;
            _reportCheckSumProvider = reportCheckSumProvider;
            _jsonObjectSerializer = jsonObjectSerializer;
            _reportsConfig = reportsConfig;
            _dateTimeZones = dateTimeZones;
        }

        public Report DemandReportForActivities(Tallarel.Helpdesk.Reports.ActivitiesReport.Parameters parameters)
        {
            // Must run before the start date check, which converts the current UTC time into this
            // zone.
            parameters.TimeZoneInfo = _dateTimeZones.FindTimeZoneInfo(_reportsConfig.ReportsServerTimeZone);
            // A start date equal to DateTime.MinValue counts as unset and is rejected, as is any
            // start that is not earlier than the present moment in the reports server zone.
            Require.IsTrue<ArgumentException<Report>>(parameters.StartDate > DateTime.MinValue &&
                                                       parameters.StartDate <
                                                       TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow,
                                                           parameters.TimeZoneInfo), () =>
                                                               new ArgumentException<Report>("incorrect start date",
                                                                   ExceptionType.Undefined));
            // End must be strictly later than start, so equal start and end dates fail here.
            Require.IsTrue<ArgumentException<Report>>(parameters.EndDate > DateTime.MinValue &&
                                                       parameters.EndDate > parameters.StartDate,
                                                       () =>
                                                           new ArgumentException<Report>("incorrect end date",
                                                               ExceptionType.Undefined));
            // Partial days round up: a 36-hour span gives 1.5 days and is counted as 2.
            var days = GetDateRange(parameters.EndDate, parameters.StartDate);
            // Month reports allow 92 days, week reports 105 days (15 weeks of 7),
            // CurrentTicketsSummary has no limit, and any other type allows 100 days.
            switch (parameters.ReportType)
            {
                case ReportType.ReactionTimeMonths:
                    Require.IsTrue<ArgumentException<Report>>(days <= 92, () =>
                        new ArgumentException<Report>("date range cannot exceed 3 months",
                                                        ExceptionType.Undefined));
                    break;
                case ReportType.ReactionTimeWeeks:
                    Require.IsTrue<ArgumentException<Report>>(days <= 105, () =>
                        new ArgumentException<Report>("date range cannot exceed 15 weeks",
                                                        ExceptionType.Undefined));
                    break;
                case ReportType.CurrentTicketsSummary:
                    break;
                default:
                    Require.IsTrue<ArgumentException<Report>>(days <= 100, () =>
                        new ArgumentException<Report>("date range cannot exceed 100 days",
                                                        ExceptionType.Undefined));
                    break;
            }
            // No force flag, so a matching existing report comes back unchanged unless it failed.
            return DemandReport(parameters.ReportType, _jsonObjectSerializer.SerializeClean(parameters));
        }

        /// <summary>
        /// Same time zone and date checks as the activities request, but every type outside the
        /// months and weeks cases gets the 100-day limit.
        /// </summary>
        public Report DemandReportForClosedTickets(Tallarel.Helpdesk.Reports.ClosedTicketsReport.Parameters parameters)
        {
            parameters.TimeZoneInfo = _dateTimeZones.FindTimeZoneInfo(_reportsConfig.ReportsServerTimeZone);
            Require.IsTrue<ArgumentException<Report>>(parameters.StartDate > DateTime.MinValue &&
                                                       parameters.StartDate <
                                                       TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow,
                                                           parameters.TimeZoneInfo), () =>
                                                               new ArgumentException<Report>("incorrect start date",
                                                                   ExceptionType.Undefined));
            Require.IsTrue<ArgumentException<Report>>(parameters.EndDate > DateTime.MinValue &&
                                                       parameters.EndDate > parameters.StartDate,
                                                       () =>
                                                           new ArgumentException<Report>("incorrect end date",
                                                               ExceptionType.Undefined));
            var days = GetDateRange(parameters.EndDate, parameters.StartDate);
            switch (parameters.ReportType)
            {
                // 92 days covers the longest three consecutive months (31 + 31 + 30).
                case ReportType.ClosedTicketsMonths:
                    Require.IsTrue<ArgumentException<Report>>(days <= 92, () =>
                        new ArgumentException<Report>("date range cannot exceed 3 months",
                                                        ExceptionType.Undefined));
                    break;
                case ReportType.ClosedTicketsWeeks:
                    Require.IsTrue<ArgumentException<Report>>(days <= 105, () =>
                        new ArgumentException<Report>("date range cannot exceed 15 weeks",
                                                        ExceptionType.Undefined));
                    break;
                default:
                    Require.IsTrue<ArgumentException<Report>>(days <= 100, () =>
                        new ArgumentException<Report>("date range cannot exceed 100 days",
                                                        ExceptionType.Undefined));
                    break;
            }
            // Not forced, so repeating an identical closed-tickets request reuses the existing
            // report.
            return DemandReport(parameters.ReportType, _jsonObjectSerializer.SerializeClean(parameters));
        }

        /// <summary>
        /// No time zone or date checks apply here. The force flag sends an existing report back to
        /// ToDo, because current-ticket data changes over time.
        /// </summary>
        public Report DemandReportForCurrentTickets(Tallarel.Helpdesk.Reports.CurrentTicketReport.Parameters parameters)
        {
            return DemandReport(parameters.ReportType, _jsonObjectSerializer.SerializeClean(parameters), true);
        }

        /// <summary>
        /// Only the time zone is set here; no date or range checks run before the forced
        /// DemandReport call.
        /// </summary>
        public Report DemandReportForMetricCourse(Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.Parameters parameters)
        {
            parameters.TimeZoneInfo = _dateTimeZones.FindTimeZoneInfo(_reportsConfig.ReportsServerTimeZone);
            return DemandReport(parameters.ReportType, _jsonObjectSerializer.SerializeClean(parameters), true);
        }

        public Report DemandReportForMetricOverRun(Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.Parameters parameters)
        {
            parameters.TimeZoneInfo = _dateTimeZones.FindTimeZoneInfo(_reportsConfig.ReportsServerTimeZone);
            return DemandReport(parameters.ReportType, _jsonObjectSerializer.SerializeClean(parameters), true);
        }

        public Report DemandReportForMetricsClosedInTickets(Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.Parameters parameters)
        {
            parameters.TimeZoneInfo = _dateTimeZones.FindTimeZoneInfo(_reportsConfig.ReportsServerTimeZone);
            // Unlike the other two service-level requests, this one is not forced, so an existing
            // report is reused unless it failed.
            return DemandReport(parameters.ReportType, _jsonObjectSerializer.SerializeClean(parameters));
        }

        /// <summary>
        /// Only reports still in ToDo are deleted; finished or failed reports stay. The
        /// repository's Get is dereferenced directly, so the checksum is expected to exist.
        /// </summary>
        public void Remove(string reportCheckSum)
        {
            if (_reportRepository.Get(reportCheckSum).ReportStatus == ReportStatus.ToDo)
            {
                _reportRepository.Delete(reportCheckSum);
            }
        }

        /// <summary>
        /// Identical type and serialized parameters give the same checksum and so the same stored
        /// report. With no stored report, a new one is built from checksum, type and parameters,
        /// added, and returned at once; otherwise the stored report is returned after any status
        /// reset.
        /// </summary>
        private Report DemandReport(ReportType reportType, string serializeParameters, bool force = false)
        {
            var checkSum = _reportCheckSumProvider.CalculateCheckSum(reportType, serializeParameters);
            Report report;
            if (!_reportRepository.TryGet(checkSum, out report))
            {
                var newReport = new Report(checkSum, reportType, serializeParameters);

                _reportRepository.Add(newReport);

                return newReport;
            }

            // A failed report is always reset to ToDo, even without force, so a repeated
            // request retries it.
            if (force || report.ReportStatus == ReportStatus.Failed)
            {
                _reportRepository.Update(new ReportUpdater
                    {
                        Id = report.CheckSum,
                        ReportStatus = ReportStatus.ToDo
                    });
            }
            return report;
        }

        private int GetDateRange(DateTime endDate, DateTime startDate)
        {
            // Arguments are end then start; the TimeSpan's total days are rounded up with
            // Math.Ceiling and cast to int, so an 8-hour span returns 1.
            return (int)Math.Ceiling((endDate - startDate).TotalDays);
        }
    }
}
