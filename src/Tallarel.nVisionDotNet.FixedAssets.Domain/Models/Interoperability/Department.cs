/*
 * Department row with a name and a soft-delete flag; because the constructor is private, no code
 * here creates one.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Interoperability;

public class Department : IEntity<int>
{
    private Department() // ef
    {
    }

    public int Id { get; private set; }
    public string Name { get; private set; } = default!;
    public bool Deleted { get; private set; }
}
