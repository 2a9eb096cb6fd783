/*
 * Empty subclass of the core user that serves as the user type for Origin.
 */
namespace Tallarel.BusinessView.DomainModel.Users
{
    using nVision.Web.DomainCore.CoreModels;

    public class UserOrigin : CoreUser
    {
    }
}
