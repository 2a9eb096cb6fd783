/*
 * Shared validation and mapping for SLA report requests. A derived converter casts its REST model
 * to ServiceLevelAgreementReportParameters and calls Convert. Convert runs ValidateModel, which
 * parses the report type into convertedReportType and checks the type, metric, dates and
 * assignees. Convert then copies the fields into Parameters. Derived classes pick the allowed
 * types through PossibleTypes, and they may extend ValidateModel after calling the base version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports;
using Tallarel.Helpdesk.RestModels.Resources.Reports.ServiceLevelAgreement;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.Helpdesk.ServiceLevelAgreements.Configuration;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.Reports.ServiceLevelAgreement
{
	internal abstract class ServiceLevelAgreementParametersConverter
	{
		private readonly IServiceLevelAgreementReportsConfig _config;
		private readonly IMetricRepository _metricRepository;
		private readonly IUserService _userService;
		protected abstract ReportType[] PossibleTypes { get; }
		/// <summary>
		/// Written by ValidateModel through Enum.TryParse, then read by Convert and by subclass
		/// overrides. It only holds the current request's type after ValidateModel has run.
		/// </summary>
		protected ReportType convertedReportType;

		protected ServiceLevelAgreementParametersConverter(IMetricRepository metricRepository, IServiceLevelAgreementReportsConfig config, IUserService userService)
		{
			_metricRepository = metricRepository;
			_config = config;
			_userService = userService;
		}

		protected Parameters Convert(ServiceLevelAgreementReportParameters restModel)
		{
			ValidateModel(restModel);

			return new Parameters
			{
				ReportType = convertedReportType,
				EndDate = restModel.EndDate,
				StartDate = restModel.StartDate,
				AssigneeIds = restModel.AssigneeIds ?? new int[0],
				MetricId = restModel.MetricId,
				AllAssignees = restModel.AllAssignees,
				Unassigned = restModel.Unassigned
			};
		}

		protected virtual void ValidateModel(ServiceLevelAgreementReportParameters restModel)
		{
			// Enum.TryParse is case-sensitive here and also accepts numeric strings, including
			// values that no enum member defines.
			Require.IsTrue<ArgumentException<ReportType>>(Enum.TryParse(restModel.ReportType, out convertedReportType), () => new ArgumentException<ReportType>($"Not supportted report type: {restModel.ReportType}"));
			// Also filters out numeric strings that parsed to undefined values, since those never
			// appear in PossibleTypes.
			Require.IsTrue<ArgumentException<ReportType>>(PossibleTypes.Contains(convertedReportType), () => new ArgumentException<ReportType>($"Not supportted report type: {restModel.ReportType}"));
			// A null MetricId skips the check; otherwise all metrics are loaded and searched for
			// the id.
			Require.IsTrue<NotFoundException<Metric>>(restModel.MetricId == null || _metricRepository.GetAll().Any(m => m.Id == restModel.MetricId), () => new NotFoundException<Metric>());
			Require.IsTrue<ArgumentException<DateTime>>(restModel.StartDate <= restModel.EndDate, () => new ArgumentException<DateTime>("Date from is grater than date to"));
			// TimeSpan.Days counts whole days only. For a start at 1 January 00:00 and an end at
			// 31 January 12:00, the interval counts as 30, which passes when
			// MaxReportsDaysInterval is 30.
			Require.IsTrue<ArgumentException>(((restModel.EndDate - restModel.StartDate).Days <= _config.MaxReportsDaysInterval),  () => new ArgumentException("Defined time interval is grater than maxixum time interval fro sla report"));
			// The query is lazy and runs again inside the error message, so GetUsers is called
			// once per id on each pass. Null or empty assignee lists give no missing users, and a
			// repeated missing id is listed twice.
			var notFoundUsers = restModel.AssigneeIds != null && restModel.AssigneeIds.Any() ? restModel.AssigneeIds.Where(id => !_userService.GetUsers().Any(u => u.Id == id)) : Enumerable.Empty<int>();
			Require.IsFalse<NotFoundException<IEnumerable<User>>>(notFoundUsers.Any(), () => new NotFoundException<IEnumerable<User>>("Not found users with ids: " + string.Join(", ", notFoundUsers)));
		}
	}
}
