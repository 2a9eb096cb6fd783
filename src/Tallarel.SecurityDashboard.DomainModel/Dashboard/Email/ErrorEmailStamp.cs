using Tallarel.SecurityDashboard.DomainModel.Users;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Email
{
	/// <summary>
	/// Represents a stamp of email about error.
	/// </summary>
	public class ErrorEmailStamp : EmailStamp
	{
        #region Public Constructors

        /// <summary>
        /// Passes null as the sender, so only a recipient is stored.
        /// </summary>
        public ErrorEmailStamp(User to, string messageId) : base(null, to, messageId)
		{
		}

		/// <summary>
		/// Protected, so outside code must supply a recipient and message id.
		/// </summary>
		protected ErrorEmailStamp()
		{
		}
        #endregion
    }
}
