/*
 * Derives an event type's module from the first namespace segment after a fixed prefix. It also
 * derives the type name stored with the event, preferring a name declared by attribute.
 */
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;
using System.Diagnostics.CodeAnalysis;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.Infrastructure.Extensions;

[ExcludeFromCodeCoverage]
internal static class NVisionWebModuleExtensions
{
	public const string NamespacePrefix = "Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.";

	public static NVisionWebModule GetNVisionWebModule(this Type type)
		=> GetNVisionWebModule(type.FullName);
	public static NVisionWebModule GetNVisionWebModule(this string typeFullName)
	{
		if (!typeFullName.StartsWith(NamespacePrefix))
		{
			throw new InvalidOperationException("This type does not belong to any known module");
		}

		// For "Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk.Tickets.Created", this
		// leaves "Helpdesk.Tickets.Created", the slice gives "Helpdesk", and parsing yields
		// NVisionWebModule.Helpdesk.
		var moduleLookup = typeFullName.Replace(NamespacePrefix, "");
		var firstDotIndex = moduleLookup.IndexOf('.');

		var moduleText = firstDotIndex == -1
			? moduleLookup
			: moduleLookup[..firstDotIndex];

		// A segment that is not an enum member name makes Enum.Parse throw ArgumentException; the
		// match is case-sensitive.
		return Enum.Parse<NVisionWebModule>(moduleText);
	}

	public static string GetNVisionFullTypeName(this Type type)
	{
		// The inherit flag is true, so an attribute placed on a base event class also supplies the
		// name.
		if (type.GetCustomAttributes(typeof(NVisionWebDomainEventTypeAttribute), true).FirstOrDefault() is NVisionWebDomainEventTypeAttribute

			attribute)
		{
			return attribute.FullTypeName;
		}

		return type.FullName!;
	}
}
