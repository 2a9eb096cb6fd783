/*
 * Localization settings made of supported paths, excluded texts and per-report component items;
 * each array starts empty, not null, so an instance left unset can be iterated directly.
 */
namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Common;

public class ReportLocalizationItems
{
    public string[] SupportedPaths { get; set; } = Array.Empty<string>();

    public string[] ExcludedTexts { get; set; } = Array.Empty<string>();

    public SupportedItem[] SupportedItems { get; set; } = Array.Empty<SupportedItem>();

    public class SupportedItem
    {
        public string ReportName { get; set; }

        public string ComponentName { get; set; }

        public string Path { get; set; }
    }
}
