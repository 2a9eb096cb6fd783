/*
 * Reads PredefinedReportTemplateFolderSeeds.json through ResourceReader and parses it as a list of
 * seeds, each pairing a seed id with folder codes. GetBySeedId returns the entry whose SeedId
 * equals the given id.
 */
using Tallarel.nVisionDotNet.Common.App.Helpers;
using Tallarel.nVisionDotNet.Reporting.App.Services.Seeds.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates.Seeds;

public record PredefinedReportTemplateFolderSeed(string SeedId, string[] Codes)
{
    public static PredefinedReportTemplateFolderSeed GetBySeedId(SeedId seedId)
    {
        var json = ResourceReader.Read(typeof(PredefinedReportTemplateFolderSeed), "PredefinedReportTemplateFolderSeeds.json");
            
        List<PredefinedReportTemplateFolderSeed>? seed;

        try
        {
            seed = JsonSerializer.Deserialize<List<PredefinedReportTemplateFolderSeed>>(json);
        }
        catch (Exception e)
        {
            // Malformed JSON is rethrown as InvalidOperationException naming the file, with the
            // parser error kept as the inner exception.
            throw new InvalidOperationException($"Failed to deserialize '{"PredefinedReportTemplateFolderSeeds.json"}'.", e);
        }

        var result = seed?.FirstOrDefault(x => x.SeedId == seedId.Id);

        // A JSON null or an unknown id both end here; with duplicate ids the first entry wins.
        return result ?? throw new KeyNotFoundException($"Not found {nameof(PredefinedReportTemplateFolderSeed)} for SeedId '{seedId.Id}'.");
    }
}
