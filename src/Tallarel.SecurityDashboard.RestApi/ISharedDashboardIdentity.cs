namespace Tallarel.SecurityDashboard.RestApi
{
    /// <summary>
    /// Represents the identity that is passed from one dashboard to another.
    /// </summary>
    public interface ISharedDashboardIdentity
    {
        /// <summary>
        /// The session id of the "source" dashboard. Needed for authentication.
        /// </summary>
        string SessionId { get; }
    }
}
