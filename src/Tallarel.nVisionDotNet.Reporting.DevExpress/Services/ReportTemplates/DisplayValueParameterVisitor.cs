/*
 * Applies parameter values to a report and also records, for each key, a caption and a readable
 * text. Each Set method first looks up the report parameter by key. When the parameter exists, the
 * value is forwarded to an inner DevExpressParameterVisitor. The value is formatted and stored
 * under the key even when no such parameter exists. Captions come from the parameter's
 * Description, then its Name, then the key. Shown values are replaced by descriptions from the
 * parameter's static or dynamic lookup list when a matching entry is found.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tallarel.nVisionDotNet.Reporting.App.Services;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.SavedValues;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Extensions;
using DevExpress.Data.Browsing;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Services.ReportTemplates
{
	/// <summary>
	/// A parameter visitor that sets parameter values and records the resolved display names and display values.
	/// </summary>
	sealed partial class DisplayValueParameterVisitor : IDisplayValueParameterVisitor
	{
		/// <summary>
		/// Key holds the resolved caption and Value the display text. A later call with the same
		/// key overwrites the earlier entry.
		/// </summary>
		private readonly Dictionary<string, (string Key, string Value)> _values;

		private readonly DevExpressParameterVisitor? _valueSetter;
		private XtraReport? _report;

		public DisplayValueParameterVisitor(XtraReport report)
		{
			_report = report;
			_values = new Dictionary<string, (string Key, string Value)>();
			// With no report there is no setter, and values are only recorded for display.
			_valueSetter = _report is not null ? new DevExpressParameterVisitor(_report) : null;
		}

		public IReadOnlyDictionary<string, (string Key, string Value)> Values => _values;

		public void SetNullValue(string key)
		{
			var parameter = _report?.GetParameter(key);
			if (parameter is not null) {
				_valueSetter?.SetNullValue(key);
            }

            // The en dash marks a missing value in every formatted output of this class.
            Store(parameter, key, "–");
		}

		public void SetValue<T>(string key, T value)
		{
			var parameter = _report?.GetParameter(key);
			if (parameter is not null)
			{
				_valueSetter?.SetValue(key, value);
			}

			switch (value)
			{
				case null:
					Store(parameter, key, "–");
					break;
				// Strings are matched before IEnumerable because a string is also a sequence of
				// chars and would otherwise be split into characters.
				case string rawString:
					Store(parameter, key, rawString, value);
					break;
				// Each item is translated on its own. For example, items 1 and 2 with lookup
				// descriptions "A" and "B" give "A, B". Items without a match use ToString, and
				// null items use the dash.
				case IEnumerable rawEnumerable:
				{
					var lookUpValues = GetLookUpValues(parameter?.ValueSourceSettings);
					var formattedEnumerable = string.Join(", ",
						rawEnumerable.Cast<object>().Select(item => TranslateValue(lookUpValues, item) ?? item?.ToString() ?? "–"));
					Store(parameter, key, formattedEnumerable);
					break;
				}
				default:
					// Other scalars are passed raw to Store, so a lookup description wins over the
					// ToString text.
					Store(parameter, key, value.ToString() ?? "–", value);
					break;
			}
		}

		public void SetValue<T>(string key, IEnumerable<T> values)
		{
			// An existing collection is reused, otherwise the sequence is materialized once, so
			// the report and the formatted text see the same items.
			var collection = values as ICollection<T> ?? values.ToArray();
			var parameter = _report?.GetParameter(key);
			if (parameter is not null)
			{
				_valueSetter?.SetValue(key, collection);
			}

			var lookUpValues = GetLookUpValues(parameter?.ValueSourceSettings);
			var formatted = string.Join(", ",
				collection.Select(v => TranslateValue(lookUpValues, v) ?? v?.ToString() ?? "–"));

			Store(parameter, key, formatted);
		}

		public void SetRange<T>(string key, T from, T to)
		{
			var parameter = _report?.GetParameter(key);
			if (parameter is not null)
			{
				_valueSetter?.SetRange(key, from, to);
			}

			// Ranges use the three-argument Store, so no lookup translation applies. The result
			// looks like "from - to".
			Store(parameter, key, $"{ToServerLocalTime(from)} - {ToServerLocalTime(to)}");
		}

		public void SetRange<T>(string key, IEnumerable<(T from, T to)> ranges)
		{
			var collection = ranges as ICollection<(T, T)> ?? ranges.ToArray();

			var parameter = _report?.GetParameter(key);
			if (parameter is not null)
			{
				_valueSetter?.SetRange(key, collection);
			}

			// Several ranges are joined with "; ", so two ranges give "a - b; c - d".
			var formatted = string.Join("; ", collection.Select(r => $"{ToServerLocalTime(r.Item1)} - {ToServerLocalTime(r.Item2)}"));
			Store(parameter, key, formatted);
		}

		public void Dispose()
		{
			// Disposing the visitor disposes the report it was given, so callers must not use that
			// report afterwards.
			_report?.Dispose();
		}

		private void Store(Parameter? parameter, string key, string formattedValue)
		{
			_values[key] = (ResolveName(parameter, key), formattedValue);
		}

		/// <summary>
		/// The raw value is matched against the lookup list. A found description replaces
		/// formattedValue, otherwise formattedValue is kept.
		/// </summary>
		private void Store<T>(Parameter? parameter, string key, string formattedValue, T? rawValue)
		{
			var name = ResolveName(parameter, key);
			var lookUpValues = GetLookUpValues(parameter?.ValueSourceSettings);
			var display = TranslateValue(lookUpValues, rawValue) ?? formattedValue;
			_values[key] = (name, display);
		}

		private static string ResolveName(Parameter? parameter, string key)
		{
			// A null or empty Description falls back to Name. With no parameter at all, the key
			// itself is the caption.
			return string.IsNullOrEmpty(parameter?.Description) ? parameter?.Name ?? key : parameter.Description;
		}

		private static string? TranslateValue<T>(LookUpValueCollection? lookUpValues, T? value)
		{
			if (lookUpValues is null)
			{
				return null;
			}

			// The static object Equals needs the raw value to equal the lookup value in type and
			// value. The first match wins, and no match gives null so callers fall back.
			var lookUpValue = lookUpValues.FirstOrDefault(x => Equals(x.Value, value));
			string? displayValue = lookUpValue?.RealDescription;
			return displayValue;
		}

		private LookUpValueCollection? GetLookUpValues(ValueSourceSettings? settings)
		{
			if (settings is StaticListLookUpSettings staticSettings)
			{
				return staticSettings.LookUpValues;
			}

			// Dynamic lookups need the report's data context, so they are skipped when there is no
			// report.
			if (settings is not DynamicListLookUpSettings dynamicSettings || _report is null)
			{
				return null;
			}

			// Any exception while resolving dynamic values yields null, and the display then falls
			// back to plain formatting.
			try
			{
				var context = ((IDataContextContainer)_report).DataContext;
				return LookUpHelper.GetLookUpValues(dynamicSettings, context, null);
			}
			catch
			{
				return null;
			}
		}
	}
}
