/*
 * Defines the identifiers that name each seed step, each a record holding a string equal to its
 * field name. SeedService sorts seeders by this string and stores it in SeedsHistory once a step
 * succeeds, so the digit prefix sets the run order and renaming an id makes its step look unrun.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Services.Seeds.Common;

/// <summary>
/// Being a record, two instances with the same Id compare equal.
/// </summary>
public record SeedId(string Id)
{
    public static readonly SeedId _202510061200_PredefinedReportTemplate = new(
        "_202510061200_PredefinedReportTemplate"
    );

    public static readonly SeedId _202511171200_PredefinedReportTemplate = new(
        "_202511171200_PredefinedReportTemplate"
    );

    public static readonly SeedId _202608051200_PredefinedReportTemplate = new(
        "_202608051200_PredefinedReportTemplate"
    );

    public static readonly SeedId _202610231200_CleanUpPredefinedReportTemplateEventLog = new(
        "_202610231200_CleanUpPredefinedReportTemplateEventLog"
    );

    public static readonly SeedId _202611131500_PredefinedReportTemplate = new(
        "_202611131500_PredefinedReportTemplate"
    );

    public static readonly IReadOnlyList<SeedId> All =
    [
        _202510061200_PredefinedReportTemplate,
        _202511171200_PredefinedReportTemplate,
        _202608051200_PredefinedReportTemplate,
        _202610231200_CleanUpPredefinedReportTemplateEventLog,
        _202611131500_PredefinedReportTemplate,
    ];
}
