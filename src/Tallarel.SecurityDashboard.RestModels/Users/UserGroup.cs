namespace Tallarel.SecurityDashboard.RestModels.Users
{
    /// <summary>
    /// Specific user group
    /// </summary>
    public class UserGroup
    {
        /// <summary>
        /// Flag indicating wheather group is being deleted now
        /// </summary>
        public bool Deleted { get; set; }

        /// <summary>
        /// Group description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Group Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Group name
        /// </summary>
        public string Name { get; set; }
    }
}
