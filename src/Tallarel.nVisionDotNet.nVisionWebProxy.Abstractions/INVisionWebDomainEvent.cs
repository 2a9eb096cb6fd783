namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;

/// <summary>
/// An event that the nVision Web service reads from its module's event bus table; the class carries
/// the service's own type name in its <see cref="NVisionWebDomainEventTypeAttribute"/>.
/// </summary>
public interface INVisionWebDomainEvent;
