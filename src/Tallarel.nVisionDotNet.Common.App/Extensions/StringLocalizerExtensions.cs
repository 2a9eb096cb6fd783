/*
 * Looks up localized strings, falling back to en-US when a key has no resource, and returns the
 * key itself when lookup throws. The culture-taking path switches CurrentUICulture for the lookup
 * and restores it afterwards; the key-only path uses whatever UI culture is current.
 */
using System.Globalization;
using Microsoft.Extensions.Localization;

namespace Tallarel.nVisionDotNet.Common.App.Extensions;

public static class StringLocalizerExtensions
{
    public static string GetStringValue(this IStringLocalizer stringLocalizer, string resourceKey, string culture, params object[] arguments) =>
        GetStringWithFallback(stringLocalizer, resourceKey, culture, arguments);

    /// <summary>
    /// A blank key is returned as it is, without consulting the localizer.
    /// </summary>
    public static string GetStringValue(this IStringLocalizer stringLocalizer, string resourceKey) =>
        !string.IsNullOrWhiteSpace(resourceKey) ? GetStringWithFallback(stringLocalizer, resourceKey) : resourceKey;

    /// <summary>
    /// Same lookup, but returns null instead of a value when the resource is missing in both the
    /// requested culture and en-US.
    /// </summary>
    public static string? GetOptionalStringValue(this IStringLocalizer stringLocalizer, string resourceKey, string culture, params object[] arguments) =>
        GetStringWithFallback(stringLocalizer, resourceKey, culture, arguments, optional: true);

    // Maps short culture codes ("en") to full culture names ("en-US").
    // Cultures that are already in full form pass through unchanged.
    private static string MapLegacyCulture(string culture) => culture switch
    {
        "en" => "en-US",
        "pl" => "pl-PL",
        "lt" => "lt-LT",
        "bg" => "bg-BG",
        "pt" => "pt-BR",
        _    => culture
    };

    private static string GetStringWithFallback(IStringLocalizer stringLocalizer, string resourceKey, string culture, object[] arguments, bool optional = false)
    {
        // A blank key or culture skips the lookup and yields the key unchanged.
        if (string.IsNullOrWhiteSpace(resourceKey) || string.IsNullOrWhiteSpace(culture))
            return resourceKey;

        // Short codes are widened first, so "pt" is looked up as "pt-BR".
        culture = MapLegacyCulture(culture);

        var initialCulture = CultureInfo.CurrentUICulture;
        try
        {
            CultureInfo.CurrentUICulture = Culture.GetCultureInfo(culture);
            // Arguments are passed only when present, so a call without arguments goes through the
            // plain GetString overload.
            LocalizedString localizedString = arguments.Any()
                ? stringLocalizer.GetString(resourceKey, arguments)
                : stringLocalizer.GetString(resourceKey);

            if (localizedString.ResourceNotFound)
            {
                var defaultCulture = Culture.GetCultureInfo("en-US");
                // The second attempt is skipped when the requested culture already is en-US, since
                // it would repeat the same lookup.
                if (!defaultCulture.Equals(CultureInfo.CurrentUICulture))
                {
                    CultureInfo.CurrentUICulture = defaultCulture;
                    localizedString = arguments.Any()
                        ? stringLocalizer.GetString(resourceKey, arguments)
                        : stringLocalizer.GetString(resourceKey);
                }
            }

            // LocalizedString converts implicitly to its value; when the resource is still not
            // found and the call is not optional, the localizer's value for the missing resource
            // is returned.
            return optional && localizedString.ResourceNotFound ? null! : localizedString;
        }
        catch (Exception)
        {
            // Any exception from culture creation or lookup yields the raw key instead of reaching
            // the caller.
            return resourceKey;
        }
        finally
        {
            // Restoring here keeps the caller's UI culture on every path out of the try, including
            // the error return.
            CultureInfo.CurrentUICulture = initialCulture;
        }
    }

    private static string GetStringWithFallback(IStringLocalizer stringLocalizer, string resourceKey)
    {
        try
        {
            var localized = stringLocalizer.GetString(resourceKey);

            if (localized.ResourceNotFound)
            {
                var defaultCulture = Culture.GetCultureInfo("en-US");
                var currentCulture = CultureInfo.CurrentUICulture;
                if (!defaultCulture.Equals(currentCulture))
                {
                    CultureInfo.CurrentUICulture = defaultCulture;
                    localized = stringLocalizer.GetString(resourceKey);
                    CultureInfo.CurrentUICulture = currentCulture;
                }
            }

            return localized;
        }
        catch (Exception)
        {
            return resourceKey;
        }
    }
}
