/*
 * Wraps the null-or-empty and null-or-whitespace string checks as extension methods; the
 * NotNullWhen attributes let the compiler treat the value as non-null after the matching result,
 * for example after IsNotNullAndNotEmpty returns true.
 */
using System.Diagnostics.CodeAnalysis;

namespace Tallarel.nVisionDotNet.Common.App.Extensions;

public static class StringExtensions
{
    public static bool IsNullOrEmpty([NotNullWhen(false)] this string? value)
    {
        return string.IsNullOrEmpty(value);
    }

    public static bool IsNotNullAndNotEmpty([NotNullWhen(true)] this string? value)
    {
        return !string.IsNullOrEmpty(value);
    }

    public static bool IsNullOrWhiteSpace([NotNullWhen(false)] this string? value)
    {
        return string.IsNullOrWhiteSpace(value);
    }

    public static bool IsNotNullAndNotWhiteSpace([NotNullWhen(true)] this string? value)
    {
        return !string.IsNullOrWhiteSpace(value);
    }
}
