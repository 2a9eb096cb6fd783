namespace Tallarel.nVisionDotNet.Common.Domain.Updates;

/// <summary>
/// The value of a property before and after an update, carried by update events.
/// </summary>
public readonly record struct PropertyUpdated<T>(T OldValue, T NewValue);
