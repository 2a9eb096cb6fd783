/*
 * Converts raw execution data into display values: a JSON error list becomes error models, and
 * output bytes become UTF-8 text capped at MaxOutputLength bytes.
 */
using System;
using System.Text;
using System.Text.Json;

using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;

namespace Tallarel.nVisionDotNet.Scripts.App.Extensions;

public static class StringExtensions
{
	public const int MaxOutputLength = 1024 * 1024; // 1 MB

	public static ScriptExecutionErrorModel[] ToErrorModelArray(this string? value)
	{
		if (string.IsNullOrEmpty(value)) return [];

		try
		{
			var content = JsonSerializer.Deserialize<ScriptExecutionErrorModel[]>(value);

			return content ?? [];
		}
		catch (JsonException)
		{
			return [];
		}
	}

	public static string ToStringOutput(this byte[]? value)
	{
		if (value == null) return string.Empty;

		try
		{
			if (value.Length <= MaxOutputLength) return Encoding.UTF8.GetString(value);

			// For example, 1,048,577 bytes of output become the first 1,048,576 bytes as text,
			// followed by a newline and "...".
			return Encoding.UTF8.GetString(value, 0, MaxOutputLength) + Environment.NewLine + "...";
		}
		catch (DecoderFallbackException)
		{
			return "???";
		}
	}

	/// <summary>
	/// Returns true exactly when ToStringOutput would cut the text.
	/// </summary>
	public static bool NeedToTrim(this byte[]? value)
	{
		return value is not null && value.Length > MaxOutputLength;
	}
}
