/*
 * Shared string constants naming the default culture and the language report parameter.
 */
using Microsoft.Extensions.Options;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Common;

internal class ReportConstants
{
    internal const string DefaultCulture = "Default";
    internal const string LanguageParameterName = "Language";
}
