namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Services.ReportTemplates
{
	partial class DevExpressParameterVisitor
	{
		/// <summary>
		/// Saved parameter values are UTC; a layout reads times in the server's local time.
		/// </summary>
		private static T ToLayoutValue<T>(T value) =>
			value is DateTime dateTime
				? (T)(object)TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(dateTime.ToUniversalTime(), DateTimeKind.Utc), TimeZoneInfo.Local)
				: value;
	}
}
