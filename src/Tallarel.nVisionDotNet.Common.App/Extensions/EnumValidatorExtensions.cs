/*
 * Checks that the name of a source enum value parses case-insensitively as the target enum, and
 * throws NotSupportedException when it does not.
 */
using System;

namespace Tallarel.nVisionDotNet.Common.App.Extensions;

public static class EnumValidatorExtensions
{
    public static void ValidateEnumMapping<TSource, TTarget>(this TSource sourceValue)
        where TSource : Enum
        where TTarget : Enum
    {
        if (!Enum.TryParse(typeof(TTarget), sourceValue.ToString(), ignoreCase: true, out object? _))
            throw new NotSupportedException($"Invalid enum value '{sourceValue}' for target enum '{typeof(TTarget).Name}'.");
    }
}
