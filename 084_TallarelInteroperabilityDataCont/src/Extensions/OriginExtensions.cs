using System;
using Tallarel.Core.Domain.Model;
using Tallarel.Interoperability.DomainModel;
using JetBrains.Annotations;

namespace Tallarel.Interoperability.DataContext.Extensions
{
    [PublicAPI]
    public static class OriginExtensions
    {
        /// <summary>
        /// Maps an origin to a connection origin type; a null origin yields Undefined rather than
        /// throwing.
        /// </summary>
        public static ConnectionOriginType ToConnectionOriginType(this Origin origin)
        {
            if (origin == null)
                return ConnectionOriginType.Undefined;

            switch (origin.Type)
            {
                case OriginType.Local:
                    return ConnectionOriginType.Datacenter;
                // Remote and Web origins both count as Web; any other origin type throws
                // ArgumentOutOfRangeException.
                case OriginType.Remote:
                case OriginType.Web:
                    return ConnectionOriginType.Web;
                default:
                    throw new ArgumentOutOfRangeException(nameof(origin.Type), origin.Type, null);
            }
        }
    }
}
