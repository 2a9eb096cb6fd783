/*
 * Reads PredefinedReportTemplateSeeds.json, with the file name built from the type name, and
 * parses it as a list of seeds, each pairing a seed id with template URLs. GetBySeedId picks the
 * entry matching the given id.
 */
using Tallarel.nVisionDotNet.Common.App.Helpers;
using Tallarel.nVisionDotNet.Reporting.App.Services.Seeds.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates.Seeds;

public sealed record PredefinedReportTemplateSeed(string SeedId, string[] Urls)
{
    public static PredefinedReportTemplateSeed GetBySeedId(SeedId seedId)
    {
        var json = ResourceReader.Read(typeof(PredefinedReportTemplateSeed), $"{nameof(PredefinedReportTemplateSeed)}s.json");
            
        List<PredefinedReportTemplateSeed>? seed;

        try
        {
            seed = JsonSerializer.Deserialize<List<PredefinedReportTemplateSeed>>(json);
        }
        catch (Exception e)
        {
            // A parse failure becomes InvalidOperationException, keeping the original error as the
            // inner exception.
            throw new InvalidOperationException($"Failed to deserialize '{nameof(PredefinedReportTemplateSeed)}s.json'.", e);
        }

        var result = seed?.FirstOrDefault(x => x.SeedId == seedId.Id);

        // A null list or an id that is not present throws KeyNotFoundException; if ids repeat, the
        // first match is used.
        return result ?? throw new KeyNotFoundException($"Not found {nameof(PredefinedReportTemplateSeed)} for SeedId '{seedId.Id}'.");
    }
}
