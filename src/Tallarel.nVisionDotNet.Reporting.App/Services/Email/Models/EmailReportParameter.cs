/*
 * One key and value row of a report parameter shown in the delivery email.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Services.Email.Models;

public sealed class EmailReportParameter
{
    public required string Key { get; init; }

    public required string Value { get; init; }
}
