/*
 * Device row used as an asset's owner host, with an optional department, a VNC flag, an optional
 * agent id and a soft-delete flag. DepartmentId and Department describe the same link.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Interoperability;

public class Device : IEntity<int>
{
    private Device() // ef
    {
    }

    public int Id { get; private set; }
    public string? Name { get; private set; }
    public int? DepartmentId { get; private set; }
    public bool IsVncEnabled { get; private set; }
    public Guid? AgentId { get; private set; }

    public bool Deleted { get; private set; }

    public Department? Department { get; private set; }
}
