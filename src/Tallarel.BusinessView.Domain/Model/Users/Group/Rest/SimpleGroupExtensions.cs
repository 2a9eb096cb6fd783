using Tallarel.BusinessView.DomainModel.Users;

namespace Tallarel.BusinessView.Domain.Model.Users.Group.Rest
{
    /// <summary>
    /// Extensions for transformation from usergroup object to rest object
    /// </summary>
    public static class SimpleGroupExtensions
    {
        /// <summary>
        /// Null input gives null; only id and name are copied.
        /// </summary>
        public static SimpleGroup ToSimpleRest(this UserGroup presentable)
        {
            return presentable == null
                ? null
                : new SimpleGroup
                {
                    Id = presentable.Id,
                    Name = presentable.Name
                };
        }
    }
}
