/*
 * Method attribute that may be applied several times, once for each response variant, each with a
 * description, a response type and a status code that defaults to 200 OK.
 */
using System;
using System.Net;

namespace Tallarel.nVision.Web.NSwag.SwaggerVariantResponse
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class SwaggerVariantResponseAttribute : Attribute
    {
        public string Description { get; set; }
        public Type VariantResponseType { get; set; }
        /// <summary>
        /// The constructor never sets this, so it stays false unless it is given as a named
        /// argument.
        /// </summary>
        public bool IsNullable { get; set; }
        public HttpStatusCode StatusCode { get; set; }

        public SwaggerVariantResponseAttribute(string description, Type variantResponseType, HttpStatusCode statusCode = HttpStatusCode.OK)
        {
            Description = description;
            VariantResponseType = variantResponseType;
            StatusCode = statusCode;
        }
    }
}
