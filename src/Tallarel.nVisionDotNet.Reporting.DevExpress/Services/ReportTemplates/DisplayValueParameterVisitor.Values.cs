using System.Globalization;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Services.ReportTemplates
{
	sealed partial class DisplayValueParameterVisitor
	{
		/// <summary>
		/// A range bound as shown to people: times in the server's local time, other values as text.
		/// </summary>
		private static string ToServerLocalTime<T>(T value) => value switch
		{
			null => "–",
			DateTime dateTime => TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(dateTime.ToUniversalTime(), DateTimeKind.Utc), TimeZoneInfo.Local)
				.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture),
			_ => value.ToString() ?? "–"
		};
	}
}
