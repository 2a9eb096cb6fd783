using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;

public record ReportParameterDefinition(string Key, ReportParameterValueType Type, bool MultiValue, bool AllowNull);
