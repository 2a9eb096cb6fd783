/*
 * Implements the origin contract for UserOrigin users. The origin type is fixed when the object is
 * built, and the user can be set later.
 */
namespace Tallarel.BusinessView.DomainModel
{
    using DomainModel.Users;
    using Core.Domain;

    public class Origin : IOrigin<UserOrigin>
    {
        public OriginType Type { get; private set; }

        public UserOrigin User { get; set; }

        public Origin(OriginType type)
        {
            Type = type;
        }
    }
}
