/*
 * Decides whether a property may hold null. Value types count as nullable only when they are
 * Nullable<T>. For reference types the code reads the property's own NullableAttribute first and,
 * if that gives no answer, the declaring type's NullableContextAttribute. A case that neither
 * attribute decides counts as not nullable.
 */
using System.Collections.ObjectModel;
using System.Reflection;
using JetBrains.Annotations;
using NullableAttribute = System.Runtime.CompilerServices.NullableAttribute;
using NullableContextAttribute = System.Runtime.CompilerServices.NullableContextAttribute;

namespace Tallarel.nVisionDotNet.Common.Api.Swagger.Extensions;

internal static class PropertyInfoExtensions
{
  public const byte NullableAttributeFlagUnknown = 0;
  public const byte NullableAttributeFlagNotNullable = 1;
  public const byte NullableAttributeFlagNullable = 2;

  internal static bool IsNullableProperty([NotNull] this PropertyInfo propertyInfo)
  {
    if (propertyInfo.PropertyType.IsValueType)
      return Nullable.GetUnderlyingType(propertyInfo.PropertyType) != null;

    // Check nullability attributes
    bool? isNullable = HasNullableAttribute(propertyInfo, false) ?? HasNullableAttribute(propertyInfo, true);
    return isNullable is true;
  }

  private static bool? HasNullableAttribute(PropertyInfo propertyInfo, bool searchContext)
  {
    IEnumerable<CustomAttributeData>? customAttributeData = searchContext
      ? propertyInfo.DeclaringType?.CustomAttributes
      : propertyInfo.CustomAttributes;

    Type searchedAttribute =
      searchContext ? typeof(NullableContextAttribute) : typeof(NullableAttribute);
    CustomAttributeData? attributeData =
      customAttributeData?.FirstOrDefault(a => a.AttributeType == searchedAttribute);

    // Both attributes are expected to carry exactly one constructor argument; any other shape
    // gives no answer from this source.
    if (attributeData?.ConstructorArguments is not { Count: 1 })
      return null;

    CustomAttributeTypedArgument nullableAttributeArg = attributeData.ConstructorArguments[0];
    // With an array argument such as [2, 1], the first flag 2 marks the property itself as
    // nullable. An empty array falls through to the check below and gives null.
    if (nullableAttributeArg.ArgumentType == typeof(byte[]))
      // A byte[] value signifies that a complex type has nested nullable references.
      // The first value in the byte array describes the nullability of the reference type itself, so we extract that.
      if (nullableAttributeArg.Value is ReadOnlyCollection<CustomAttributeTypedArgument>
          { Count: > 0 } nullabilityBytes)
        return IsNullableArgument((byte)nullabilityBytes[0].Value!);

    return nullableAttributeArg.ArgumentType == typeof(byte)
      // Used when a value type is specified.
      ? IsNullableArgument((byte)nullableAttributeArg.Value!)
      : null;
  }

  /// <summary>
  /// Flag 0 gives null so that the caller moves on to the next source, flag 2 gives true, and 1 or
  /// any other value gives false.
  /// </summary>
  private static bool? IsNullableArgument(byte argument) =>
    argument switch
    {
      NullableAttributeFlagUnknown => null,
      NullableAttributeFlagNullable => true,
      _ => false
    };
}
