/*
 * Each call opens its own CourierContext, resolves services from it and disposes it on return. All
 * three calls update the local user cache. Deletion also removes the chat user, and admin
 * activation reads remote settings before saving through the unit of work.
 */
using Tallarel.Courier;
using Tallarel.Core.Domain.Interface.Courier.Modules;
using Tallarel.Core.Domain.Model.Courier.Settings;
using Tallarel.HelpDesk.Domain.Interface.Chat;
using Tallarel.Helpdesk.UnitOfWork;
using Tallarel.Helpdesk.Users.LocalUserCache;

namespace Tallarel.Helpdesk.CourierApi.Modules
{
	public class UserChangeNotificationsModule : CourierModule, IUserChangeNotificationsModule
	{
		public void NotifyUserChanged(int userId)
		{
			using (var courierContext = new CourierContext())
			{
				courierContext.Resolve<ILocalUserCacheFacade>().RefreshUser(userId);
			}
		}

		public void NotifyUserDeleted(int userId)
		{
			using (var courierContext = new CourierContext())
			{
				courierContext.Resolve<ILocalUserCacheFacade>().RemoveUser(userId);
				courierContext.Resolve<IChatUserDomainService>().Delete(userId);
			}
		}

		public void UserActivatedByAdmin(int userId)
		{
			using (var courierContext = new CourierContext())
			{
				var cache = courierContext.Resolve<ILocalUserCacheFacade>();
				cache.RefreshUser(userId);
				var settings = courierContext.Resolve<ISettingsRemoteModule>().Get();
				// The refresh above runs in every case; the activation notice is sent only in the
				// SendEmailExternally mode.
				if (settings.User.ActivationMode == ActivationMode.SendEmailExternally)
				{
					cache.NotifyUserActivatedByAdmin(userId);
				}
				// Runs whichever branch was taken, while the context is still open.
				courierContext.Resolve<IUnitOfWork>().SaveChanges();
			}
		}
	}

	public interface IUserChangeNotificationsModule
	{
		void NotifyUserChanged(int userId);

		void NotifyUserDeleted(int userId);

		void UserActivatedByAdmin(int userId);
	}
}
