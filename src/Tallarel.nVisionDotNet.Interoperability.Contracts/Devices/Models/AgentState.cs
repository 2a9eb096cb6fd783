namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;

/// <summary>
/// Describes state of the agent
/// </summary>
public enum AgentState
{
    /// <summary>
    /// Agent is updating
    /// </summary>
    AgentUpdating,

    /// <summary>
    /// Agent is connected through IP
    /// </summary>
    AgentConnected,
    
    /// <summary>
    /// Agent is disconnected
    /// </summary>
    AgentDisconnected,
    
    /// <summary>
    /// Agent is offline
    /// </summary>
    AgentOfflineScan,
    
    /// <summary>
    /// Agent state is unknown
    /// </summary>
    AgentUnknown,

    /// <summary>
    /// Agent is not licensed
    /// </summary>
    AgentNotLicensed,

    /// <summary>
    /// Agent is archived
    /// </summary>
    AgentArchived,

    /// <summary>
    /// No agent
    /// </summary>
    NoAgent
}
