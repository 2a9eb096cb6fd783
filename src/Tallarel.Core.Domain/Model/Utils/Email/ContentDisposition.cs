/*
 * Content disposition for email parts. Serializers that honor EnumMember write the lowercase names
 * attachment and inline instead of the member names.
 */
using System.Runtime.Serialization;

namespace Tallarel.Core.Domain.Model.Utils.Email
{
    public enum ContentDisposition
    {
        [EnumMember(Value = "attachment")] Attachment = 0,
        [EnumMember(Value = "inline")] Inline = 1
    }
}
