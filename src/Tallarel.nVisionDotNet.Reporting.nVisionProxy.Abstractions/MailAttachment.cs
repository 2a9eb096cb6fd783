/*
 * Describes an email attachment as raw bytes plus MIME metadata, with a disposition enum that
 * serializes to lowercase names.
 */
using System.Runtime.Serialization;

namespace Tallarel.nVisionDotNet.Reporting.nVisionProxy.Abstractions;

public enum ContentDisposition
{
    /// <summary>
    /// The EnumMember values are the names written by serializers that honor data-contract
    /// attributes, in place of the member names.
    /// </summary>
    [EnumMember(Value = "attachment")]
    Attachment,
    [EnumMember(Value = "inline")]
    Inline,
}
public class MailAttachment
{
    public required byte[] Content { get; init; }
    public required ContentDisposition ContentDisposition { get; init; }
    public required string ContentId { get; init; }
    public required string ContentType { get; init; }
    public required string FileName { get; init; }
}
