/*
 * Turns a report request into a stable key. The request JSON is deserialized into the parameter
 * class for its report family. The parameters are then projected into a fixed anonymous shape with
 * every id array sorted, re-serialized with SerializeClean, and hashed with SHA-512 into lowercase
 * hex. Requests that differ only in id order, or in properties the projection leaves out,
 * therefore get the same checksum. ReportRepository.Add refuses a second report with an existing
 * checksum, so such requests share one stored report.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Reports.ActivitiesReport;
using Tallarel.Helpdesk.Reports.ClosedTicketsReport;
using Tallarel.Helpdesk.Reports.CurrentTicketReport;
using Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports;

namespace Tallarel.Helpdesk.Reports
{
    public class ReportCheckSumProvider : IReportCheckSumProvider
    {
        private readonly IJsonObjectSerializer _jsonObjectSerializer;

        public ReportCheckSumProvider(IJsonObjectSerializer jsonObjectSerializer)
        {
            _jsonObjectSerializer = jsonObjectSerializer;
        }

        /// <summary>
        /// Report types are grouped into four families, each sharing one parameter class. The
        /// switch only chooses which class to deserialize into and which SpecifyParameters overload
        /// to use.
        /// </summary>
        public string CalculateCheckSum(Helpdesk.DomainModel.Reports.ReportType reportType, string requestJson)
        {
            object obj;
            switch (reportType)
            {
                case Helpdesk.DomainModel.Reports.ReportType.ClosedTicketsDays:
                case Helpdesk.DomainModel.Reports.ReportType.ClosedTicketsWeeks:
                case Helpdesk.DomainModel.Reports.ReportType.ClosedTicketsMonths:
                case Helpdesk.DomainModel.Reports.ReportType.ClosedTicketsAssignees:
                case Helpdesk.DomainModel.Reports.ReportType.ClosedTicketsCategories:
                case Helpdesk.DomainModel.Reports.ReportType.ClosedTicketsPriorities:
                case Helpdesk.DomainModel.Reports.ReportType.ClosedTicketsDepartments:
                    // All seven closed-ticket groupings share one parameter shape, so the same
                    // filters give the same checksum only when ReportType also matches, because
                    // ReportType is part of every projection.
                    var closedTicketsParameters = _jsonObjectSerializer.Deserialize<Reports.ClosedTicketsReport.Parameters>(requestJson);
                    obj = SpecifyParameters(closedTicketsParameters);
                    break;

                case Helpdesk.DomainModel.Reports.ReportType.ActivitiesSummary:
                case Helpdesk.DomainModel.Reports.ReportType.UserActivities:
                case Helpdesk.DomainModel.Reports.ReportType.ReactionTimeDays:
                case Helpdesk.DomainModel.Reports.ReportType.ReactionTimeWeeks:
                case Helpdesk.DomainModel.Reports.ReportType.ReactionTimeMonths:
                case Helpdesk.DomainModel.Reports.ReportType.UserReactionTime:
                    // Activity and reaction-time reports share the activities parameter class,
                    // which has just one id array (UserIds).
                    var activitiesParameters = _jsonObjectSerializer.Deserialize<Reports.ActivitiesReport.Parameters>(requestJson);
                    obj = SpecifyParameters(activitiesParameters);
                    break;

                case Helpdesk.DomainModel.Reports.ReportType.CurrentTicketsSummary:
                case Helpdesk.DomainModel.Reports.ReportType.CurrentTicketsAssignees:
                case Helpdesk.DomainModel.Reports.ReportType.CurrentTicketsCategories:
                case Helpdesk.DomainModel.Reports.ReportType.CurrentTicketsPriorities:
                case Helpdesk.DomainModel.Reports.ReportType.CurrentTicketsDepartments:
                    // Current-ticket reports use a projection without dates or time zone, so their
                    // checksum depends only on report type and the id filters.
                    var currentTicketsParameters = _jsonObjectSerializer.Deserialize<Reports.CurrentTicketReport.Parameters>(requestJson);
                    obj = SpecifyParameters(currentTicketsParameters);
                    break;

                case Helpdesk.DomainModel.Reports.ReportType.SlaInClosedTicketsSummary:
                case Helpdesk.DomainModel.Reports.ReportType.SlaInClosedTicketsDays:
                case Helpdesk.DomainModel.Reports.ReportType.SlaInClosedTicketsWeeks:
                case Helpdesk.DomainModel.Reports.ReportType.SlaInClosedTicketsMonths:
                case Helpdesk.DomainModel.Reports.ReportType.SlaInClosedTicketsAssignees:
                case Helpdesk.DomainModel.Reports.ReportType.SlaInClosedTicketsDepartments:
                case Helpdesk.DomainModel.Reports.ReportType.SlaCourseSummary:
                case Helpdesk.DomainModel.Reports.ReportType.SlaCourseDays:
                case Helpdesk.DomainModel.Reports.ReportType.SlaCourseWeeks:
                case Helpdesk.DomainModel.Reports.ReportType.SlaCourseMonths:
                case Helpdesk.DomainModel.Reports.ReportType.SlaCourseAssignees:
                case Helpdesk.DomainModel.Reports.ReportType.SlaCourseDepartments:
                case Helpdesk.DomainModel.Reports.ReportType.SlaMetricOverRunByOverRunDate:
                case Helpdesk.DomainModel.Reports.ReportType.SlaMetricOverRunByMetricClosedDate:
                    // Both SLA-in-closed-tickets reports and SLA course and overrun reports are
                    // hashed through the SLA parameter class.
                    var serviceLevelAgreementParameters = _jsonObjectSerializer.Deserialize<Reports.ServiceLevelAgreementReports.Parameters>(requestJson);
                    obj = SpecifyParameters(serviceLevelAgreementParameters);
                    break;

                default:
                    // Any report type not listed above throws before anything is hashed, so a new
                    // ReportType value needs a case here.
                    throw new ArgumentOutOfRangeException();
            }
            // The projection is hashed, not the raw requestJson, so whitespace and properties the
            // projection omits do not change the checksum.
            return CheckSum(_jsonObjectSerializer.SerializeClean(obj));
        }

        private string CheckSum(string requestJson)
        {
            // UTF-8 bytes of the serialized text are hashed, so identical JSON text always gives
            // an identical hash.
            var bytes = Encoding.UTF8.GetBytes(requestJson);
            using (var sha512 = SHA512.Create())
            {
                byte[] hash = sha512.ComputeHash(bytes);
                var result = new StringBuilder();
                foreach (var t in hash)
                {
                    // The "x2" format writes each byte as two lowercase hex digits with a leading
                    // zero (byte 10 becomes "0a"), so 64 SHA-512 bytes always give 128 characters.
                    var hex = t.ToString("x2");
                    result.Append(hex);
                }
                return result.ToString();
            }
        }

        private object SpecifyParameters(Helpdesk.Reports.ServiceLevelAgreementReports.Parameters parameters)
        {
            // The array is sorted in place on the freshly deserialized object, so [3, 1] and [1,
            // 3] serialize identically. A null array makes Array.Sort throw ArgumentNullException.
            Array.Sort(parameters.AssigneeIds);
            // The order of properties in this anonymous type fixes the serialized order, so
            // reordering them changes every checksum of this family.
            return new
            {
                parameters.ReportType,
                parameters.StartDate,
                parameters.EndDate,
                parameters.TimeZoneInfo,
                parameters.AssigneeIds,
                parameters.MetricId,
                parameters.AllAssignees,
                parameters.Unassigned
            };
        }

        private object SpecifyParameters(Helpdesk.Reports.ClosedTicketsReport.Parameters parameters)
        {
            // All four id arrays are sorted so that their order in the request does not matter.
            // Each one must be non-null for Array.Sort.
            Array.Sort(parameters.AssigneeIds);
            Array.Sort(parameters.PriorityIds);
            Array.Sort(parameters.CategoryIds);
            Array.Sort(parameters.DepartmentIds);
            return new
            {
                parameters.ReportType,
                parameters.StartDate,
                parameters.EndDate,
                parameters.TimeZoneInfo,
                parameters.AssigneeIds,
                parameters.Unassigned,
                parameters.PriorityIds,
                parameters.CategoryIds,
                parameters.DepartmentIds,
                parameters.NoDepartments
            };
        }

        private object SpecifyParameters(Helpdesk.Reports.ActivitiesReport.Parameters parameters)
        {
            // Only UserIds needs sorting, because the activities projection has no other
            // collection.
            Array.Sort(parameters.UserIds);
            return new
            {
                parameters.ReportType,
                parameters.StartDate,
                parameters.EndDate,
                parameters.TimeZoneInfo,
                parameters.UserIds
            };
        }

        private object SpecifyParameters(Helpdesk.Reports.CurrentTicketReport.Parameters parameters)
        {
            Array.Sort(parameters.AssigneeIds);
            Array.Sort(parameters.PriorityIds);
            Array.Sort(parameters.CategoryIds);
            Array.Sort(parameters.DepartmentIds);
            // No StartDate, EndDate or TimeZoneInfo is projected here, so current-ticket requests
            // that differ only in those values collapse to one checksum.
            return new
            {
                parameters.ReportType,
                parameters.AssigneeIds,
                parameters.Unassigned,
                parameters.PriorityIds,
                parameters.CategoryIds,
                parameters.DepartmentIds,
                parameters.NoDepartments
            };
        }
    }
}
