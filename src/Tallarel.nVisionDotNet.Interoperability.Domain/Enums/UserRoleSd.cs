namespace Tallarel.nVisionDotNet.Interoperability.Domain.Enums
{
    /// <summary>
    /// Admin is the first member, so it is the default value.
    /// </summary>
    public enum UserRoleSd
    {
        Admin,
        NoAccess,
        NotSet = NoAccess,
    }
}
