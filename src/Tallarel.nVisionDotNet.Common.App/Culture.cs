using System.Globalization;

namespace Tallarel.nVisionDotNet.Common.App;

/// <summary>
/// The cultures the product is translated to, and the short codes older clients send for them.
/// </summary>
public static class Culture
{
    public static IReadOnlyCollection<string> All { get; } = ["en-US", "pl-PL", "lt-LT", "bg-BG", "pt-BR"];

    /// <summary>
    /// "en" gives "en-US"; a name that is already full, or unknown, is returned unchanged.
    /// </summary>
    public static string ConvertToFullCultureName(string culture) =>
        All.FirstOrDefault(x => x.StartsWith(culture + "-", StringComparison.OrdinalIgnoreCase)) ?? culture;

    public static CultureInfo GetCultureInfo(string culture) =>
        CultureInfo.GetCultureInfo(ConvertToFullCultureName(culture));
}
