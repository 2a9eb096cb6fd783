namespace Tallarel.nVisionDotNet.Interoperability.Domain.Enums
{
    /// <summary>
    /// This enum has a single member, so its default value is Admin.
    /// </summary>
    public enum UserRoleSd
    {
        Admin,
        NoAccess,
        NotSet,
    }
}
