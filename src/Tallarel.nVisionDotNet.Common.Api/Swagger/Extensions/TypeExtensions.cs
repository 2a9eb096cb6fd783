/*
 * Tells whether a type, after unwrapping Nullable<T>, is a primitive, string, decimal, DateTime,
 * DateTimeOffset, Guid or enum; for example int? unwraps to int and gives true.
 */
namespace Tallarel.nVisionDotNet.Common.Api.Swagger.Extensions;

internal static class TypeExtensions
{
  internal static bool IsSimpleType(this Type type)
  {
    var simpleType = Nullable.GetUnderlyingType(type) ?? type;

    return simpleType.IsPrimitive ||
           simpleType == typeof(string) ||
           simpleType == typeof(decimal) ||
           simpleType == typeof(DateTime) ||
           simpleType == typeof(DateTimeOffset) ||
           simpleType == typeof(Guid) ||
           simpleType.IsEnum;
  }
}
