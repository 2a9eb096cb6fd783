/*
 * Repeatable method attribute pairing an operation parameter name with a default value string,
 * which ProcessDefaultValue copies into the matching parameter's Default.
 */
using System;

namespace Tallarel.nVision.Web.NSwag.DefaultValue
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class SwaggerDefaultValue : Attribute
    {
        public SwaggerDefaultValue(string parameterName, string parameterValue)
        {
            ParameterName = parameterName;
            ParameterValue = parameterValue;
        }

        public string ParameterName { get; set; }
        public string ParameterValue { get; set; }
    }
}
