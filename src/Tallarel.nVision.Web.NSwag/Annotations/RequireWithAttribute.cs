/*
 * Validation attribute that pairs two properties: a value here passes only when the named property
 * also has one.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.nVision.Web.NSwag.Annotations
{
    /// <summary>
    /// Makes two properties a pair: when this one has a value, the named one must have one too.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class RequireWithAttribute : ValidationAttribute
    {
        public RequireWithAttribute(string otherProperty)
            : base("The {0} field requires " + otherProperty + ".")
        {
            OtherProperty = otherProperty;
        }

        public string OtherProperty { get; }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // A null value asks nothing of the other property.
            if (value == null)
            {
                return ValidationResult.Success;
            }

            // The other property is looked up by name on the validated object's type; a name with
            // no such property counts as no value, so validation fails. The error is reported
            // against this member.
            var other = validationContext.ObjectType.GetProperty(OtherProperty)?.GetValue(validationContext.ObjectInstance);
            return other != null
                ? ValidationResult.Success
                : new ValidationResult(FormatErrorMessage(validationContext.DisplayName), new[] { validationContext.MemberName });
        }
    }
}
