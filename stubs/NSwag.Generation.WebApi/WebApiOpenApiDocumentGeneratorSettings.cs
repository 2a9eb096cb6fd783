// Stand-in for NSwag.Generation.WebApi's settings (the package is not served here): the served
// NSwag.Generation settings, with the Web API parameter and response processors run first.
using NSwag.Generation.WebApi.Processors;

namespace NSwag.Generation.WebApi
{
    public class WebApiOpenApiDocumentGeneratorSettings : OpenApiDocumentGeneratorSettings
    {
        public WebApiOpenApiDocumentGeneratorSettings()
        {
            OperationProcessors.Insert(0, new OperationParameterProcessor());
            OperationProcessors.Insert(1, new OperationResponseProcessor(this));
        }

        /// <summary>The controllers are ASP.NET Web API 2 ones; the callers set false.</summary>
        public bool IsAspNetCore { get; set; }
    }
}
