/*
 * Returns the types that are treated as derived from a given base type.
 */
namespace Tallarel.nVisionDotNet.Common.App.Json;

public interface IJsonPolymorphicTypeProvider
{
    IEnumerable<Type> GetDerivedTypes(Type baseType);
}
