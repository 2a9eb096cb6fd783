/*
 * Read-only view of a device inside the scripts domain. Its only constructor and every setter are
 * private, so code outside the class can neither create nor change one. Its ScriptExecutionResults
 * collection links the device to the results of scripts run on it.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;

namespace Tallarel.nVisionDotNet.Scripts.Domain.Models.Interoperability;

/// <summary>
/// Device model used by the Domain layer.
/// </summary>
public class Device : IEntity<int>
{
    private Device()
    {
    }

    public int Id { get; private set; }

    public string FriendlyName { get; private set; } = null!;

    public string DeviceName { get; private set; } = null!;

    public string? Dns { get; private set; }

    public string? Ip { get; private set; }

    public int? DepartmentId { get; private set; }

    public bool IsVncEnabled { get; private set; }

    public Guid? AgentId { get; private set; }

    public bool Deleted { get; private set; }

    public IReadOnlyCollection<ScriptExecutionResult> ScriptExecutionResults { get; private set; } = null!;
}
