/*
 * Snapshot of the user behind an origin: the id, optional name and email fields, and account
 * status flags, all publicly settable.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.SmartTime;

public class OriginUser
{
    public int Id { get; set; }
    public string? UserName { get; set; }
    public string? Email { get; set; }
    public string? FullName { get; set; }
    public bool Enabled { get; set; }
    public bool Activated { get; set; }
    public bool Deleted { get; set; }
    public bool Merged { get; set; }
}
