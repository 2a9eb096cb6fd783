namespace Tallarel.SecurityDashboard.RestApi
{
    /// <summary>
    /// Creates on demand a shared dashboard identity.
    /// </summary>
    public interface ISharedDashboardIdentityResolver
    {
        /// <summary>
        /// Returns the shared dashboard identity for the sessionId.
        /// </summary>
        /// <param name="sessionId">The id of the source dashboard.</param>
        /// <returns>A valid shared dashboard identity if the source session exists. Otherwise, anonymous identity.</returns>
        ISharedDashboardIdentity Resolve(string sessionId);
    }
}
