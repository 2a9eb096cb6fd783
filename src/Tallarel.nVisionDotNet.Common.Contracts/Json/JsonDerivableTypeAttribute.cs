/*
 * Marker attribute with no members, applicable only to classes and interfaces.
 */
namespace Tallarel.nVisionDotNet.Common.Contracts.Json;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
public class JsonDerivableTypeAttribute : Attribute
{
}
