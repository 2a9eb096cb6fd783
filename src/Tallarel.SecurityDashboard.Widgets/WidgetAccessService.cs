/*
 * Decides whether a widget is read-only from the request's origin. Users may edit a widget only
 * for the modules they hold. Shared-link viewers follow the widget's lock flag. Any other origin
 * is read-only.
 */
using Tallarel.nVision.Web.DomainCore.CoreModels;
using Tallarel.SecurityDashboard.Domain;
using Tallarel.SecurityDashboard.DomainModel;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Users;
using Tallarel.SecurityDashboard.Users;

namespace Tallarel.SecurityDashboard.Widgets
{
    public class WidgetAccessService : IWidgetAccessService
    {
        private readonly IOriginContext _originContext;
        private readonly IUserService _userService;

        public WidgetAccessService(IOriginContext originContext, IUserService userService)
        {
            _originContext = originContext;
            _userService = userService;
        }

        public bool IsWidgetReadonly(Widget widget)
        {
            if (_originContext.Origin.Type == OriginType.User)
            {
                // HasFlag needs every bit of the widget's module set in the user's Modules, so a
                // widget whose module value is zero is editable by every user.
                return !_userService.Get(_originContext.Origin.User.Id).Modules.HasFlag(widget.NVisionModule);
            }
            else if (_originContext.Origin.Type == OriginType.SharedDashboardLink)
            {
                return widget.Locked;
            }

            return true;
        }
    }
}
