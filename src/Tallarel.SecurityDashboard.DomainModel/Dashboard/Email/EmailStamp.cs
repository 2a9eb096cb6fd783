/*
 * Closes the generic EmailStamp over the dashboard User type and passes sender, recipient and
 * message id straight to the base constructor. Both constructors are protected, so only subclasses
 * create stamps.
 */
using Tallarel.Core.Domain.Entity.Utils.Email;
using Tallarel.SecurityDashboard.DomainModel.Users;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Email
{
	/// <summary>
	/// Represents a stamp of email.
	/// </summary>
	public abstract class EmailStamp : EmailStamp<User>
	{
		#region Protected Constructors

		protected EmailStamp(User from, User to, string messageId) : base(from, to, messageId)
		{
		}

		protected EmailStamp()
		{
		}
        #endregion
    }
}
