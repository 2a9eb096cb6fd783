/*
 * Agent states, numbered from 0, so default(AgentState) is AgentUpdating rather than NoAgent.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Responses;

public enum AgentState
{
    AgentUpdating,
    AgentConnected,
    AgentDisconnected,
    AgentOfflineScan,
    AgentUnknown,
    AgentNotLicensed,
    AgentArchived,
    NoAgent
}
