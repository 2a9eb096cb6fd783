using System;

namespace Tallarel.nVision.Web.NSwag.Annotations
{
    /// <summary>
    /// Name under which a request model property is described in the API description.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FromHeaderAttribute : Attribute
    {
        public string Name { get; set; }
    }
}
