/*
 * Marker attribute with no members, allowed only on properties and fields.
 */
using System;

namespace Tallarel.nVision.Web.DomainCore.Attributes
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class NonPublicColumnAttribute : Attribute { }
}
