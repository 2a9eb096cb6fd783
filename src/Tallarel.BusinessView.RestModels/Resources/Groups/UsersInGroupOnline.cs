namespace Tallarel.BusinessView.RestModels.Resources.Groups
{
    /// <summary>
    /// Count of users currently online in a group.
    /// </summary>
    public class UsersInGroupOnline
    {
        /// <summary>
        /// Gets or sets the number of users online.
        /// </summary>
        public int UsersOnline { get; set; }
    }
}
