/*
 * Wraps request culture providers in a decorator and builds, once per process, the list of
 * CultureInfo objects for the values in Culture.All.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Tallarel.nVisionDotNet.Common.App;
using Microsoft.AspNetCore.Localization;
using Serilog;

namespace Tallarel.nVisionDotNet.Common.Api.Localizations;

public static class CultureHelper {
    public static IList<IRequestCultureProvider> DecorateToSupportShortCultureCodes(
        this IList<IRequestCultureProvider> requestCultureProviders) =>
        requestCultureProviders.Select(x => new RequestCultureProviderDecorator(x)).Cast<IRequestCultureProvider>().ToList();

    /// <summary>
    /// A culture that throws CultureNotFoundException is logged and turned into null, which
    /// OfType&lt;CultureInfo&gt; then drops, so an unknown culture shortens the list instead of
    /// failing the type initializer.
    /// </summary>
    public static IList<CultureInfo> SupportedCultureInfos = Culture.All
        .Select(c => {
            try {
                return Culture.GetCultureInfo(c);
            }
            catch (CultureNotFoundException e) {
                Log.Error(e, "Failed to create CultureInfo for '{Culture}'.", c);
                return null;
            }
        })
        .OfType<CultureInfo>()
        .ToList();
}
