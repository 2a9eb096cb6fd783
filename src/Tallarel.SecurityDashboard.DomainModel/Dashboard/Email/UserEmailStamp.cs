using Tallarel.SecurityDashboard.DomainModel.Users;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Email
{
	/// <summary>
	/// Represents a stamp of email to user.
	/// </summary>
	public class UserEmailStamp : EmailStamp
	{
        #region Public Constructors

        /// <summary>
        /// Sender is always null here, just as in the error stamp.
        /// </summary>
        public UserEmailStamp(User to, string messageId) : base(null, to, messageId)
		{
		}

		/// <summary>
		/// Parameterless for subclasses and persistence; leaves the recipient and message id unset.
		/// </summary>
		protected UserEmailStamp()
		{
		}
        #endregion
    }
}
