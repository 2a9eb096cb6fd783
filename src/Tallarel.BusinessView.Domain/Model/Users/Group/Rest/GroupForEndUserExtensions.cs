namespace Tallarel.BusinessView.Domain.Model.Users.Group.Rest
{
    /// <summary>
    /// Extension methods for converting <see cref="UserGroupDetails"/> to end user object
    /// </summary>
    public static class GroupForEndUserExtensions
    {
        /// <summary>
        /// Converts <see cref="UserGroupDetails"/> to end user rest object
        /// </summary>
        public static GroupForEndUser ToEndUserRest(this UserGroupDetails presentable)
        {
            // Returns null for null input; copies only id, name and user count, without supervisor
            // or hierarchy data, for the end-user view.
            return presentable == null ? null : new GroupForEndUser
            {
                Id = presentable.Id,
                Name = presentable.Name,
                UsersCount = presentable.UsersCount
            };
        }
    }
}
