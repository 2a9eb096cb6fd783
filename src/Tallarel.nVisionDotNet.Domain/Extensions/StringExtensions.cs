/*
 * Maps null, empty or whitespace-only descriptions to null; others pass unchanged.
 */
namespace Tallarel.nVisionDotNet.Domain.Extensions;

public static class StringExtensions
{
	public static string? NormalizeDescription(this string? description) => string.IsNullOrWhiteSpace(description)
		? null
		: description;
}
