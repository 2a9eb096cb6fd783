/*
 * Describes the source of a change: an OriginType fixed at construction and a settable UserOrigin.
 * The dashboard share events carry it.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.SecurityDashboard.DomainModel.Users;

namespace Tallarel.SecurityDashboard.DomainModel
{
    public class Origin : IOrigin<UserOrigin>
    {
        public Origin(OriginType type)
        {
            Type = type;
        }

        public OriginType Type { get; private set; }

        public UserOrigin User
        {
            get;
            set;
        }
    }
}
