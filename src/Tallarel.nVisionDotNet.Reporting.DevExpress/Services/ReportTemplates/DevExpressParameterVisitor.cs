/*
 * Writes visitor values into a DevExpress report by passing each call on to the report's
 * SetParameter extension under the same key. Single values go through as they are. Sequences are
 * turned into arrays. Range bounds go through ToLayoutValue and are then wrapped in DevExpress
 * Range<T> objects.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Reporting.App.Services;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.SavedValues;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Extensions;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using MediatR;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Services.ReportTemplates
{
	partial class DevExpressParameterVisitor : IParameterVisitor
	{
		private XtraReport _report;

		public DevExpressParameterVisitor(XtraReport report)
		{
			_report = report;
		}

		public void SetNullValue(string key)
		{
			_report.SetParameter(key, null);
		}

		public void SetValue<T>(string key, T value)
		{
			_report.SetParameter(key, value);
		}

		public void SetValue<T>(string key, IEnumerable<T> values)
		{
			// The sequence is enumerated once into an array, and that array is what the report
			// parameter receives.
			_report.SetParameter(key, values.ToArray());
		}

		public void SetRange<T>(string key, T from, T to)
		{
			_report.SetParameter(key, new global::DevExpress.XtraReports.Parameters.Range<T>(ToLayoutValue(from), ToLayoutValue(to)));
		}

		public void SetRange<T>(string key, IEnumerable<(T from, T to)> ranges)
		{
			// Each (from, to) pair becomes its own Range<T>, so the parameter gets an array of
			// ranges in input order.
			_report.SetParameter(key, ranges.Select(x => new global::DevExpress.XtraReports.Parameters.Range<T>(ToLayoutValue(x.from), ToLayoutValue(x.to))).ToArray());

		}
	}
}
