using System;

namespace Tallarel.nVision.Web.NSwag.Annotations
{
    /// <summary>
    /// Marks a request model property as required in the API description ("true" or "false").
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ApiRequiredAttribute : Attribute
    {
        public ApiRequiredAttribute()
        {
        }

        public ApiRequiredAttribute(string required)
        {
            Required = required;
        }

        public string Required { get; set; }
    }
}
