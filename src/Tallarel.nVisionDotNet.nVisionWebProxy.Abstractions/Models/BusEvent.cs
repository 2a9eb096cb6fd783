/*
 * Stored record of one domain event: payload text, event type name, creation time, serialization
 * duration and handling state.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Models;

public class BusEvent
{
    /// <summary>
    /// Private so callers must use the full constructor, while code with private or reflective
    /// access can still create an empty instance.
    /// </summary>
    private BusEvent() { }

    public BusEvent(DateTime now, string payload, string nVisionFullTypeName, TimeSpan serializationDuration)
    {
        CreationDate = now;
        DomainEventPayload = payload;
        DomainEventType = nVisionFullTypeName;
        SerializationDuration = serializationDuration;
        // A new record starts unhandled with a null Exception, and HandleTimestamp is set one
        // second past DateTime.MinValue.
        Handled = false;
        HandleTimestamp = DateTime.MinValue.AddSeconds(1);
    }

    public int Id { get; set; }
    public DateTime CreationDate { get; private set; }
    public string DomainEventPayload { get; private set; }
    public string DomainEventType { get; private set; }
    public string? Exception { get; private set; }
    public bool Handled { get; private set; }
    public DateTime HandleTimestamp { get; private set; }
    public TimeSpan SerializationDuration { get; private set; }
}
