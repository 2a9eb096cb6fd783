namespace Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Models;

/// <summary>
/// User group search model
/// </summary>
public class UserGroupNameSearchModel
{
    /// <summary>
    /// Nullable; a search model may carry no name.
    /// </summary>
    public string? Name { get; set; }
}
