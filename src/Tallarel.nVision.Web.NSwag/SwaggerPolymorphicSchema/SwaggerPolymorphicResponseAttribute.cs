/*
 * Attribute allowed once per method that holds a base response type, the HTTP status code it
 * applies to and a list of marker types. The constructor copies its arguments into these
 * properties, and the trailing params list may be empty.
 */
using System;
using System.Net;

namespace Tallarel.nVision.Web.NSwag.SwaggerPolymorphicSchema
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class SwaggerPolymorphicResponseAttribute : Attribute
    {
        public Type BaseResponseType { get; set; }
        public HttpStatusCode StatusCode { get; set; }
        public Type[] AssemblyMarkers { get; set; }

        public SwaggerPolymorphicResponseAttribute(
            Type baseResponseType, 
            HttpStatusCode statusCode,
            params Type[] assemblyMarkers)
        {
            BaseResponseType = baseResponseType;
            StatusCode = statusCode;
            AssemblyMarkers = assemblyMarkers;
        }
    }
}
