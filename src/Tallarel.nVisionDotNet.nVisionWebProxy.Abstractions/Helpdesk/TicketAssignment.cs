/*
 * Holds only a ticket assignment id, settable solely during object initialization.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk;

public class TicketAssignment
{
    public Guid Id { get; init; }
}
