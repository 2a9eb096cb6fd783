/*
 * Empty subclass of CoreUser, used as the user type inside Origin.
 */
using Tallarel.nVision.Web.DomainCore.CoreModels;

namespace Tallarel.SecurityDashboard.DomainModel.Users
{
    public class UserOrigin :CoreUser
    {
        
    }
}
