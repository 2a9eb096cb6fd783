/*
 * Wraps another request culture provider and rewrites each culture and UI culture it returns
 * through Culture.ConvertToFullCultureName, changing the result's lists in place. A null result
 * from the inner provider is passed through unchanged, which lets the localization middleware try
 * its next provider.
 */
using System.Diagnostics.CodeAnalysis;
using Tallarel.nVisionDotNet.Common.App;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Localization;

namespace Tallarel.nVisionDotNet.Common.Api.Localizations;

/// <summary>
/// Decorator around <see cref="IRequestCultureProvider"/> to convert short culture names to full names.
/// </summary>
/// <example>"en" is converted to "en-US"</example>
/// <param name="requestCultureProvider">The base request culture provider</param>
public class RequestCultureProviderDecorator(IRequestCultureProvider requestCultureProvider) : IRequestCultureProvider
{
    [SuppressMessage("ReSharper", "InconsistentlySynchronizedField")]
    private IRequestCultureProvider _requestCultureProvider = requestCultureProvider;

    public async Task<ProviderCultureResult?> DetermineProviderCultureResult(HttpContext httpContext)
    {
        var result = await _requestCultureProvider.DetermineProviderCultureResult(httpContext);
        if (result == null)
        {
            return result;
        }

        for (var i = 0; i < result.Cultures.Count; i++)
        {
            var culture = result.Cultures[i].Value;
            // A null value is written back as null; each converted name replaces the entry at the
            // same index, keeping the provider's preference order.
            result.Cultures[i] = culture == null ? null : Culture.ConvertToFullCultureName(culture);
        }

        for (var i = 0; i < result.UICultures.Count; i++)
        {
            var uiCulture = result.UICultures[i].Value;
            result.UICultures[i] = uiCulture == null ? null : Culture.ConvertToFullCultureName(uiCulture);
        }

        return result;
    }
}
