using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.nVision.Web.NSwag.Annotations
{
    /// <summary>
    /// Rejects the default value of the property's type, such as 0 for an int; a null (absent)
    /// value is left to [Required].
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NotDefaultAttribute : ValidationAttribute
    {
        public NotDefaultAttribute(string errMsg = null)
            : base(errMsg ?? "The {0} field must not have its default value.")
        {
        }

        public override bool IsValid(object value)
        {
            return value == null || !value.GetType().IsValueType || !value.Equals(Activator.CreateInstance(value.GetType()));
        }
    }
}
