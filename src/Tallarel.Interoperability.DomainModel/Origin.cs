/*
 * Records only an origin type; its User property always reads null and ignores any assigned value.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.Interoperability.DomainModel.Users;

namespace Tallarel.Interoperability.DomainModel
{
    public class Origin : IOrigin<User>
    {
        public Origin(OriginType type) => Type = type;

        public OriginType Type { get; private set; }
        public User User { get => null; set { } }
    }
}
