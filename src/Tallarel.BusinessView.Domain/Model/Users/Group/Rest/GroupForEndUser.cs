namespace Tallarel.BusinessView.Domain.Model.Users.Group.Rest
{
    /// <summary>
    /// A user group for end user
    /// </summary>
    public class GroupForEndUser : SimpleGroup
    {
        /// <summary>
        /// Number of users as taken from UserGroupDetails.
        /// </summary>
        public int UsersCount { get; set; }
    }
}
