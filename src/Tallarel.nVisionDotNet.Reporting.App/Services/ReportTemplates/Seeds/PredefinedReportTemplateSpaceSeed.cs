/*
 * Reads PredefinedReportTemplateSpaceSeeds.json and parses it as a list of seeds, each pairing a
 * seed id with space codes. GetBySeedId picks the entry for the given id; that entry's Codes is
 * what SeedNewNamesAsync resolves and renames.
 */
using Tallarel.nVisionDotNet.Common.App.Helpers;
using Tallarel.nVisionDotNet.Reporting.App.Services.Seeds.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates.Seeds;

public record PredefinedReportTemplateSpaceSeed(string SeedId, string[] Codes)
{
    public static PredefinedReportTemplateSpaceSeed GetBySeedId(SeedId seedId)
    {
        var json = ResourceReader.Read(typeof(PredefinedReportTemplateSpaceSeed), $"{nameof(PredefinedReportTemplateSpaceSeed)}s.json");
            
        List<PredefinedReportTemplateSpaceSeed>? seed;

        try
        {
            seed = JsonSerializer.Deserialize<List<PredefinedReportTemplateSpaceSeed>>(json);
        }
        catch (Exception e)
        {
            // Deserialization errors are wrapped in InvalidOperationException with the resource
            // name and the inner cause.
            throw new InvalidOperationException($"Failed to deserialize '{nameof(PredefinedReportTemplateSpaceSeed)}s.json'.", e);
        }

        var result = seed?.FirstOrDefault(x => x.SeedId == seedId.Id);

        // A JSON null or a missing id raises KeyNotFoundException; with duplicate ids the earliest
        // entry is returned.
        return result ?? throw new KeyNotFoundException($"Not found {nameof(PredefinedReportTemplateSpaceSeed)} for SeedId '{seedId.Id}'.");
    }
}
