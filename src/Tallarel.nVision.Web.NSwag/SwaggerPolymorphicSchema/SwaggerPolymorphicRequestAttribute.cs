/*
 * Attribute allowed once per action parameter that only stores the marker types given to its
 * constructor, and calling it with no arguments leaves an empty array.
 */
using System;

namespace Tallarel.nVision.Web.NSwag.SwaggerPolymorphicSchema
{
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false)]
    public class SwaggerPolymorphicRequestAttribute : Attribute
    {
        public Type[] AssemblyMarkers { get; set; }

        public SwaggerPolymorphicRequestAttribute(params Type[] assemblyMarkers)
        {
            AssemblyMarkers = assemblyMarkers;
        }
    }
}
