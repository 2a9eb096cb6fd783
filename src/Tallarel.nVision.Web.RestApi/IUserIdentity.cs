namespace Tallarel.nVision.Web.RestApi
{
    /// <summary>
    /// The signed-in user of one request, as a module's IUserIdentityResolver builds it; each module
    /// reads it back under its own identity type (OwinContextExtensions.GetUserIdentity).
    /// </summary>
    public interface IUserIdentity
    {
    }
}
