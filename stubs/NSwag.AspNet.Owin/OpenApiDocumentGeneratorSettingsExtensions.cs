// Stand-in for NSwag's AddSecurity settings extension (its package is not served here), in the
// namespace its caller imports: declares a security scheme in the document and requires it for
// the whole document.
using System.Collections.Generic;
using NSwag;
using NSwag.Generation;
using NSwag.Generation.Processors.Security;

namespace Microsoft.Extensions.DependencyInjection
{
    public static class OpenApiDocumentGeneratorSettingsExtensions
    {
        public static TSettings AddSecurity<TSettings>(this TSettings settings, string name, IEnumerable<string> globalScopeNames, OpenApiSecurityScheme securityScheme)
            where TSettings : OpenApiDocumentGeneratorSettings
        {
            settings.DocumentProcessors.Add(new SecurityDefinitionAppender(name, globalScopeNames, securityScheme));
            return settings;
        }
    }
}
