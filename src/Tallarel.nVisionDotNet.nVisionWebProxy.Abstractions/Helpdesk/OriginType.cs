/*
 * Kinds of source a change can come from; values count from 0 in declaration order, starting with
 * User.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk;

public enum OriginType
{
    User,
    Automation,
    TicketAssignment,
    NVision,
    Job,
    Notification,
    UserMerging,
    Anonymous,
    ApprovalFlow,
    Web,
    Interoperability,
}
